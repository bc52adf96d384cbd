/*
 * Fades an Image from one colour to another over a set time in fixed steps, driven by a coroutine.
 * Play starts it, Set and SwapColor change the endpoints, and an optional one-shot callback runs
 * when the fade ends.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ImageDissolve : MonoBehaviour
{
    [SerializeField]private float time = 0.2f;
    [SerializeField]private float updatePeriod = 0.02f;
    [SerializeField]private Color32 from;
    [SerializeField]private Color32 to;
    [SerializeField]private AnimationCurve speedCurve;
    [SerializeField]private Image imageRenderer;
    public CalviNor.MethodVoid callback;
    IEnumerator thread;
    bool isPlaying;
    bool isSwapColor;

    private void Start()
    {
        imageRenderer.color = from;
    }

    private void OnDisable()
    {
        imageRenderer.color = to;
        isPlaying = false;
    }

    public void Play()
    {
        Play(0f);
    }

    public void Play(float delay)
    {
        // A second Play during a fade is ignored. StartCoroutine cannot run on an inactive object.
        if (isPlaying || !gameObject.activeInHierarchy) {
            return;
        }

        // The step count is truncated. The defaults 0.2 and 0.02 give about ten steps of
        // updatePeriod each.
        int count = (int)(time/updatePeriod);
        thread = Playing(count, delay);
        isPlaying = true;
        StartCoroutine(thread);   
    }

    public void Set(Color32 from, Color32 to, float time = -1)
    {
        this.from = from;
        this.to = to;
        // -1 means keep the current duration.
        if (time != -1) {
            this.time = time;
        }
    }

    public void SwapColor()
    {
        // The flag makes Playing swap the colours back after one fade, so a single reversed run
        // restores the original direction.
        isSwapColor = !isSwapColor;
        Color32 temp = from;
        from = to;
        to = temp;
    }

    IEnumerator Playing(int step, float delay) 
    {       
        float increase = 1f/(float)step;
        float progress = 0;

        yield return new WaitForSeconds(delay);    

        for (int i=0; i<step; i++) {
            yield return new WaitForSeconds(updatePeriod);
            progress += increase;
            // The curve turns linear progress into an eased blend factor between the two colours.
            imageRenderer.color = Color32.Lerp(from, to, speedCurve.Evaluate(progress));
        }

        // The final colour is set to exactly `to`, whatever rounding was left in the summed
        // progress.
        imageRenderer.color = to;
        isPlaying = false;
        
        if (isSwapColor) {
            SwapColor();
        }

        if (null != callback) {
            callback();
            // Cleared after firing, so each callback runs for one fade only.
            callback = null;
        }
    }

    public void SetAlpha(float a)
    {
        // Replaces any tint with white at the given alpha.
        imageRenderer.color = new Color(1f,1f,1f,a);
    }
}
