/*
 * Drives a tap-through opening made of animator states named "01_Anim", "02_Anim" and so on. A tap
 * during a clip jumps it to its end and advances currentClip, and a tap after a clip has ended
 * cross-fades to the state for currentClip. Once End has been called, a tap loads BattleScene, and
 * Skip does so at any time. EndClip and End are called from outside this class.
 */
using UnityEngine;

public class OpeningScript : MonoBehaviour
{
    [SerializeField]
    private Animator openingAnimator;

    [SerializeField]
    private VoiceOverController voController;

    private bool isEndedClip;

    private bool isEnded;

    private int currentClip = 1;

    public Animator OpeningAnimator
    {
        get
        {
            if (!openingAnimator)
            {
                openingAnimator = GetComponent<Animator>();
            }
            return openingAnimator;
        }
    }

    public void OnPointerClick()
    {
        if (isEnded)
        {
            EndOpening();
        }
        else if (!isEndedClip)
        {
            // Replays the current state at normalized time 1, its last frame.
            OpeningAnimator.Play(OpeningAnimator.GetCurrentAnimatorStateInfo(0).shortNameHash, -1, 1f);
            isEndedClip = true;
            currentClip++;
        }
        else
        {
            NextClip();
            isEndedClip = false;
        }
    }

    public void EndClip()
    {
        // The guard stops a clip already ended by a tap from advancing currentClip a second time.
        if (isEndedClip) return;
        isEndedClip = true;
        currentClip++;
    }

    public void NextClip()
    {
        Debug.Log(currentClip.ToString("00") + "_Anim");
        // The two-digit format turns 2 into "02_Anim", and a zero-length cross-fade switches at
        // once.
        OpeningAnimator.CrossFade(currentClip.ToString("00") + "_Anim", 0f);
    }

    public void End()
    {
        isEnded = true;
    }

    public void EndOpening()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene("BattleScene");
    }

    public void Skip()
    {
        EndOpening();
    }
}
