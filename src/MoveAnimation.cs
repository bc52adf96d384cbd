/*
 * Runs a looping down-and-up bounce of the local position. The object moves from its captured rest
 * position by distance along the down curve, then back along the up curve. It moves in fixed steps
 * of updatePeriod seconds inside a coroutine that loops until Stop. Play captures the rest
 * position only once, and Reset clears it so the next Play captures it again.
 */
using UnityEngine;
using System.Collections;

public class MoveAnimation : MonoBehaviour
{

    [SerializeField]
    private float downTime = 0.2f;
    [SerializeField]
    private float upTime = 0.2f;
    [SerializeField]
    private float updatePeriod = 0.02f;
    [SerializeField]
    private AnimationCurve down;
    [SerializeField]
    private AnimationCurve up;
    [SerializeField]
    private Vector3 distance;
    [SerializeField]
    private bool playOnEnable;

    private Vector3 original;
    private Vector3 target;
    private bool isInit;
    private IEnumerator thread;
    private bool isPlaying;

    void OnEnable()
    {
        if (playOnEnable)
        {
            Play();
        }
    }

    void OnDisable()
    {
        // Unity stops coroutines on disable by itself, but isPlaying must also be cleared, or Play
        // would refuse to restart on the next enable.
        Stop();
    }

    public void Play()
    {
        if (isPlaying)
        {
            return;
        }
        // The rest position is captured only on the first Play, so restarting does not treat a
        // mid-bounce position as the rest position.
        if (!isInit)
        {
            original = transform.localPosition;
            target = original + distance;
            isInit = true;
        }

        isPlaying = true;
        transform.localPosition = original;
        // Step counts truncate. For example, 0.25 / 0.1 gives 2 steps, so the real phase time can
        // be shorter than configured.
        int downStep = (int)(downTime / updatePeriod);
        int upStep = (int)(upTime / updatePeriod);
        thread = Playing(downStep, upStep);
        StartCoroutine(thread);
    }

    IEnumerator Playing(int downStep, int upStep)
    {
        // Each step adds 1/steps, so progress reaches about 1 on the last step. With zero steps
        // the inner loop is skipped.
        float downIncrease = 1.0f / downStep;
        float upIncrease = 1.0f / upStep;
        while (true)
        {
            float progress = 0;
            for (int i = 0; i < downStep; i++)
            {
                yield return new WaitForSeconds(updatePeriod);
                progress += downIncrease;
                transform.localPosition = Vector3.Lerp(original, target, down.Evaluate(progress));
            }
            // Snaps exactly to the end point, so float rounding in progress cannot leave the
            // object short.
            transform.localPosition = target;
            progress = 0;
            for (int i = 0; i < upStep; i++)
            {
                yield return new WaitForSeconds(updatePeriod);
                progress += upIncrease;
                transform.localPosition = Vector3.Lerp(target, original, up.Evaluate(progress));
            }
            transform.localPosition = original;
        }
    }

    public void Stop()
    {
        if (isPlaying)
        {
            // Stop leaves the object wherever the bounce was. Only Reset and the next Play return
            // it to the rest position.
            StopCoroutine(thread);
        }
        isPlaying = false;
    }

    public void Reset()
    {
        Stop();
        isInit = false;
    }
}
