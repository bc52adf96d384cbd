/*
 * Image that always shows the Android sprite at start and resizes itself to that sprite's native
 * size.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class OSImage : Image
{
    [SerializeField]
    protected Sprite androidVersion;
    [SerializeField]
    protected Sprite iOSVersion;

    protected override void Start()
    {
        base.Start();

        sprite = androidVersion;
        SetNativeSize();
    }
}
