/*
 * A countdown driven by InGameTimer's update event rather than its own loop. Starting it
 * subscribes Update and OnGameResume to InGameTimer, and stopping it unsubscribes them. Each
 * update lowers the remaining time and reports it through OnCounting. On reaching zero, the timer
 * stops and raises OnTimeIsUp with its Id.
 */
using UnityEngine;
using CalviNor;

public class Timer
{
    /// <summary>
    /// Occurs when counting and after update.
    /// </summary>
    public event MethodFloatFloat OnCounting;

    /// <summary>
    /// Occurs when ending.
    /// </summary>
    public event MethodInt OnTimeIsUp;

    public int Id { get; private set; }
    protected float remainTime;
    protected float totalTime;

    protected bool isCounting;
    public bool IsCounting { get { return isCounting; }
        // Subscribes or unsubscribes only on an actual change, so calling StartTimer twice cannot
        // add Update twice and double the countdown speed.
        private set {
            if (isCounting != value)
            {
                if (value)
                {
                    CalviNor.InGameTimer.OnCounterUpdate += Update;
                    CalviNor.InGameTimer.OnGameResume += OnGameResume; 
                }
                else
                {
                    CalviNor.InGameTimer.OnCounterUpdate -= Update;
                    CalviNor.InGameTimer.OnGameResume -= OnGameResume;
                }

                isCounting = value;
            }
        }
    }
    public float RemainTime { get { return Mathf.Max(0, remainTime); } }
    public float Progress { get { return RemainTime / totalTime; } }

    //with parameter ignoreSleepingTime, no inspection for OnGameResume
    protected bool ignoreSleepingTime = true;

    /// <summary>
    /// Only this constructor can turn ignoreSleepingTime off.
    /// </summary>
    public Timer(int id, float duration, bool ignoreSleepingTime)
    {
        Id = id;
        remainTime = duration;
        totalTime = duration;
        this.ignoreSleepingTime = ignoreSleepingTime;
    }

    public Timer(int id, float duration)
    {
        Id = id;
        remainTime = duration;
        totalTime = duration;
    }

    public Timer(float duration)
    {
        // OnTimeIsUp passes an Id of -1 for timers made this way.
        Id = -1;
        remainTime = duration;
        totalTime = duration;
    }

    public void ReduceCountTime(float time)
    {
        // Clamps at 0 without raising OnTimeIsUp; a running timer fires on its next update.
        remainTime = Mathf.Max(0, remainTime - time);
    }

    public void SetRemainTime(float time)
    {
        remainTime = Mathf.Max(0, time);
    }

    /// <summary>
    /// Restores the remaining time but leaves the running state unchanged, so a stopped timer stays
    /// stopped until StartTimer is called.
    /// </summary>
    public void Reset()
    {
        remainTime = totalTime;
    }

    public void Reset(float newDuration)
    {
        remainTime = newDuration;
        totalTime = newDuration;
    }

    protected virtual void Update(float deltaTime)
    {
        if (IsCounting)
        {
            remainTime -= deltaTime;
            if (OnCounting != null)
                OnCounting(Mathf.Max(0,remainTime), totalTime);
            if (remainTime <= 0)
            {
                // remainTime is clamped to 0 and the timer stopped before the callback, so a
                // callback that restarts the timer keeps its new time and is not stopped afterwards.
                remainTime = 0;
                StopTimerAndExecuteCallback();
            }
        }
    }

    public void StartTimer()
    {
        IsCounting = true;
    }

    public void StopTimer()
    {
        IsCounting = false;
    }

    public void StopTimerAndExecuteCallback()
    {
        StopTimer();
        if (OnTimeIsUp != null)
        {
            OnTimeIsUp(Id);
        }
    }

    /// <summary>
    /// When ignoreSleepingTime is false, the duration reported by InGameTimer's resume event is
    /// subtracted from the remaining time.
    /// </summary>
    protected void OnGameResume(int duration)
    {
        if (!ignoreSleepingTime)
        {
            ReduceCountTime(duration);
        }
    }

    /// <summary>
    /// Removes every subscriber, including those added by other classes, so owners must subscribe
    /// again before relying on the callbacks.
    /// </summary>
    public void ClearEvent()
    {
        OnTimeIsUp = null;
        OnCounting = null;
    }

                     

}
