/*
 * Shows task progress as a row of step images. Steps before the current one are full, the current
 * step's fill animates from 0 to 1 over duration, and later steps are hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class TaskMainProgress : AnimatingUpdater
{
    [SerializeField]
    protected Image[] stepProgress;
    [SerializeField]
    protected float duration = 1f;

    protected bool isPlaying;
    protected float count;
    protected int effectTarget;

    public void SetProgress(int step)
    {
        int i = 0;
        // For example, step 3 with five images: images 0 and 1 are full, image 2 animates, and
        // images 3 and 4 are disabled. Step 0 disables all images and starts no animation.
        for (i = 0; i < step && i < stepProgress.Length; i++)
        {
            stepProgress[i].enabled = true;

            if (i == step - 1)
            {
                effectTarget = i;
                stepProgress[i].fillAmount = 0f;
                count = 0f;
                isPlaying = true;
            }
            else
            {
                stepProgress[i].fillAmount = 1f;
            }
        }
        for (; i < stepProgress.Length; i++)
        {
            stepProgress[i].enabled = false;
        }
    }

    protected override void UpdateProgress(float deltaTime)
    {
        if (isPlaying)
        {
            count += deltaTime / duration;
            if (count < 1f)
            {
                stepProgress[effectTarget].fillAmount = count;
            }
            else
            {
                // Fill ends at exactly 1 even if count overshot on the last frame.
                stepProgress[effectTarget].fillAmount = 1f;
                isPlaying = false;
            }
        }
    }
}
