/*
 * Draws a health bar with a delayed bar behind it. The front bar jumps to each new value through
 * the base class. The delayed bar snaps to a rise or to zero; on a drop it slides down in Update
 * at speed fill units per second.
 */
using CalviNor;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 擁有動畫的顯示條.用於顯示王血量條.
/// </summary>
public class AnimatingBarHandler : BarHandler
{
    /// <summary>
    /// 背景延遲血量條.
    /// </summary>
    [SerializeField]
    protected Image delayHpBar;
    /// <summary>
    /// 目標血量進度.
    /// </summary>
    protected float targetProgress = 0;
    /// <summary>
    /// 當前血量進度.
    /// </summary>
    protected float currentProgress = 0;

    /// <summary>
    /// 背景條下降速度.
    /// </summary>
    [SerializeField]
    protected float speed = 1;

    /// <summary>
    /// 更新顯示.
    /// 當背景條高於前條時會持續播放動畫至目標數值.
    /// 這是為了當傷害突變時不只有進度條往下掉.
    /// </summary>
    /// <param name="nameKey">顯示名稱字串key.</param>
    /// <param name="hp">血量</param>
    /// <param name="progress">進度.</param>
    /// <param name="nameParameters">顯示名稱插值.</param>
    public override void UpdateContent(string nameKey, string hp, float progress, params object[] nameParameters)
    {
        if (progress > targetProgress || progress == 0)
        {
            currentProgress = progress;
            delayHpBar.fillAmount = progress;
        }
        else
        {
            // On a drop the slide restarts from the previous target, where the front bar stood, so
            // the delayed bar shows only the latest loss; Update applies it on the next frame.
            currentProgress = targetProgress;
        }
        base.UpdateContent(nameKey, hp, progress, nameParameters);
        targetProgress = progress;
    }

    /// <summary>
    /// Update is called once per frame
    /// </summary>
    private void Update()
    {
        if (currentProgress > targetProgress)
        {
            // Example: with speed 1, a drop from 0.8 to 0.5 takes 0.3 seconds, and Max keeps the
            // bar from passing the target.
            currentProgress = Mathf.Max(targetProgress, currentProgress - Time.deltaTime * speed);
            delayHpBar.fillAmount = currentProgress;
        }
    }
}
