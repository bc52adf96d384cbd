/*
 * Plays a gem reward animation on the top UI. Gem prefabs are taken from ReuseableObjectManager
 * one at a time, parented to this object, and sent flying from one position to another.
 */
using UnityEngine;
using System.Collections;
using CalviNor;

public class TopUIEffect : SceneInstance<TopUIEffect>
{
    private void Awake()
    {
        // Set in Awake, so the scene instance is available to other objects' Start calls.
        instance = this;
    }

    public void PlayGemEffect(int amount, Vector3 fromPosition, Vector3 toPosition)
    {
        StartCoroutine( GemEffect( amount, fromPosition, toPosition ) );
    }

    private IEnumerator GemEffect(int amount, Vector3 fromPosition, Vector3 toPosition)
    {
        // Spawns one gem every 0.1 seconds, and each flies for 0.8 seconds. For example, 5 gems
        // finish spawning after 0.5 seconds. An amount of 0 or less spawns none, and disabling
        // this object stops the coroutine.
        for (int i = 0; i < amount; i++)
        {
            GameObject go = ReuseableObjectManager.Instantiate("Prefab/Effect/Gem", Vector3.zero, Quaternion.identity);
            go.transform.SetParent(this.transform);
            // After reparenting, the scale is reset to one and the world position is set
            // explicitly before the animation starts.
            go.transform.localScale = Vector3.one;
            go.transform.position = fromPosition;

            PointToPointAnimator animator = go.GetComponent<PointToPointAnimator>();
            animator.Play(fromPosition, toPosition, 0.8f, PointToPointAnimator.PathType.RandomCurve);

            yield return new WaitForSeconds(0.1f);
        }
    }
}
