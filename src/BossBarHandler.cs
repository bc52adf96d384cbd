/*
 * Adds a second bar and text to the base health bar for the boss's remaining time; UpdateTime sets
 * both and is called apart from UpdateContent.
 */
using UnityEngine;
using UnityEngine.UI;
using CalviNor;

/// <summary>
/// Boss bar handler.
/// </summary>
public class BossBarHandler : BarHandler
{
    /// <summary>
    /// The time bar.
    /// </summary>
    [SerializeField]
    protected Image timeBar;

    /// <summary>
    /// The time text.
    /// </summary>
    [SerializeField]
    protected Text timeText;

    /// <summary>
    /// Updates the time.
    /// </summary>
    /// <param name="time">Time.</param>
    /// <param name="progress">Progress.</param>
    public virtual void UpdateTime(string time, float progress)
    {
        timeText.text = time;
        timeBar.fillAmount = progress;
    }
}
