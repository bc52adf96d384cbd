/*
 * Registers itself as the shared scene instance when it awakes.
 */
using UnityEngine;

public class PopupContainer : SceneInstance<PopupContainer>
{
    void Awake()
    {
        instance = this;
    }
}
