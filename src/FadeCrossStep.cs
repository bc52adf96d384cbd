/// <summary>
/// Fade cross step.
/// 動畫播放步驟.
/// </summary>
public struct FadeCrossStep
{
    /// <summary>
    /// Initializes a new instance of the <see cref="FadeCrossStep"/> struct.
    /// </summary>
    /// <param name="duration">Duration.</param>
    /// <param name="delayTime">Delay time.</param>
    /// <param name="endTime">End time.</param>
    public FadeCrossStep(float duration, float delayTime, float endTime)
    {
        // Moving measures DelayTime and EndTime as elapsed time from the start of a timer that
        // lasts Duration, and it moves only between them. For example, Duration 1, DelayTime 0.2
        // and EndTime 0.8 move during the middle 0.6 seconds. The setters are private, so a step
        // can't change once built.
        Duration = duration;
        DelayTime = delayTime;
        EndTime = endTime;
    }

    /// <summary>
    /// Gets the duration.
    /// 動畫時間.
    /// </summary>
    /// <value>The duration.</value>
    public float Duration { get; private set; }
    /// <summary>
    /// Gets the delay time.
    /// 延遲播放時間.
    /// </summary>
    /// <value>The delay time.</value>
    public float DelayTime { get; private set; }
    /// <summary>
    /// 結束時停止時間.
    /// </summary>
    /// <value>The end time.</value>
    public float EndTime { get; private set; }
}
