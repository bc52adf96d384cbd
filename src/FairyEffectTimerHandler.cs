/*
 * Holds a fixed set of fairy effect timer widgets and hands out a free one, plus the gesture bar
 * container and a lazily loaded sprite dictionary.
 */
using UnityEngine;

public class FairyEffectTimerHandler : SceneInstance<FairyEffectTimerHandler>
{
    [SerializeField]
    protected FairyTimer[] fairyEffectTimers;

    [SerializeField]
    protected Transform gestureBarContainer;

    private static SpriteReference sprites;

    private void Awake()
    {
        instance = this;
    }

    public static SpriteReference Sprites
    {
        get
        {
            if (sprites == null)
            {
                sprites = Resources.Load<SpriteReference>("ImageDic/MiniInfoImages");
            }
            return sprites;
        }
    }

    /// <summary>
    /// Returns the first inactive timer after activating it and fading it in. If every timer is
    /// active, it falls back to the first entry, which is then reused.
    /// </summary>
    public FairyTimer GetTimerById(int id)
    {
        int index = 0;
        for (int i = 0; i < fairyEffectTimers.Length; i++)
        {
            if (!fairyEffectTimers[i].gameObject.activeSelf)
            {
                index = i;
                break;
            }
        }
        fairyEffectTimers[index].gameObject.SetActive(true);
        fairyEffectTimers[index].FadeIn();
        return fairyEffectTimers[index];
    }

    public Transform GestureBarContainer
    {
        get
        {
            return gestureBarContainer;
        }
    }
}
