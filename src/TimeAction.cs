using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// This script make you able to call a series of delegated actions with delay by sequence.
/// </summary>
public class SequenceAction: MonoBehaviour
{
    public void Play(params TimeAction[] actions)
    {
        // Actions are ordered by time so each wait is only the gap since the previous one.
        Array.Sort(actions, (a, b) =>
        {
            return a.Time.CompareTo(b.Time);
        });
        StartCoroutine(Execute(actions));
    }

    IEnumerator Execute(params TimeAction[] actions)
    {
        float countTime = 0f;
        for (int i = 0; i < actions.Length; i++)
        {
            // Times are absolute from Play: actions at 1 and 3 seconds wait 1, then 2.
            yield return new WaitForSeconds(actions[i].Time - countTime);
            countTime = actions[i].Time;
            actions[i].Callback();
        }
    }
}

/// <summary>
/// This class is structure to declaim a delegated action and how long it is called.
/// </summary>
public class TimeAction
{
    public TimeActionDelegate Callback;
    public float Time;

    public TimeAction(TimeActionDelegate callback, float time)
    {
        this.Callback = callback;
        this.Time = time;
    }
}
