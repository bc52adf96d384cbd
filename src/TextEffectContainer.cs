/*
 * Registers itself as the scene's instance on Awake so other code can find this container.
 */
using UnityEngine;

public class TextEffectContainer : SceneInstance<TextEffectContainer>
{
    void Awake()
    {
        instance = this;
    }
}
