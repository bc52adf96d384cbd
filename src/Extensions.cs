/*
 * Adds a Transform extension that spawns the level-up effect prefab and moves it to the
 * transform's world position.
 */
using UnityEngine;
using CalviNor;
using CalviNor.TweenHelper;

public static class Extensions
{
    public static void SetGlowFrame(this Transform transform)
    {
        GameObject effect = ReuseableObjectManager.Instantiate("Prefab/Effect/UI_Lvup_Effect", transform);
        effect.transform.position = transform.position;
    }
}
