/*
 * Shows a tappable egg on the UI when the day's roll allows it and it has not been collected.
 * Tapping records the egg in UIEasterEggManager, draws a bingo number and plays the egg's
 * particles. When they end, the egg hides, the number is filled on the BingoController board, and
 * UIEasterEggCollectAnimation plays the reveal in the egg's skin. Visibility is checked again on
 * start, on each server time update and on each new day.
 */
using UnityEngine;
using CalviNor;
using System;

public class UIEasterEgg : MonoBehaviour
{
    [SerializeField()]
    public int id = -1;
    GameObject eggInstance;
    UIEasterEggGraphics eggGraphics;
    /// <summary>
    /// Stays -1 until a number is drawn; a drawn number also marks a past collect, which Show uses
    /// to rebuild the egg.
    /// </summary>
    int randomNumberChosen = -1;
    static int iSeed = 5;

    // Use this for initialization
    void Start()
    {
        HandleShouldShow();
        InGameTimer.OnServerTimeUpdated += OnServerTimeUpdated;
        InGameTimer.OnNewDay += OnNewDay;
    }

    void Collect()
    {
        UIEasterEggManager.Instance.SetEasterEggCollected(id, true);
        // The int overload of Random.Range leaves out the top value, so the number is from 1 to
        // 50, the board's range.
        randomNumberChosen = UnityEngine.Random.Range(BingoController.BingoNumberRangeMin, BingoController.BingoNumberRangeMax + 1);
        eggGraphics.Collect();
    }

    private void OnParticleEnd()
    {
        // Called by UIEasterEggGraphics once its particles have run; FillNumber's result picks the
        // Hit or Normal board status for the reveal.
        Hide();
        bool hit = SceneInstance<BingoController>.Instance.FillNumber(randomNumberChosen);
        SceneInstance<UIEasterEggCollectAnimation>.Instance.PlayAnimation(
            randomNumberChosen,
            hit ? BingoNumber.NumberBoardStatus.Hit : BingoNumber.NumberBoardStatus.Normal,
            hit,
            eggGraphics.SkinIndex);
    }

    public void Show()
    {
        gameObject.SetActive(true);
        // Built again only after a collect; other calls just turn the object back on, keeping the
        // same skin and listeners.
        if (eggInstance != null && randomNumberChosen != -1)
        {
            Destroy(eggInstance);
            eggInstance = null;
            randomNumberChosen = -1;
        }
        if (eggInstance == null)
        {
            eggInstance = Instantiate(Resources.Load<GameObject>("UIEasterEgg/EasterEggUI"));
            eggInstance.transform.SetParent(gameObject.transform, false);
            eggGraphics = eggInstance.GetComponent<UIEasterEggGraphics>();
            eggGraphics.Init(GetRandomSeed());
            eggGraphics.RegisterOnParticleEnd(OnParticleEnd);
            eggGraphics.AddListener(
                    () =>
                    {
                        Collect();
                    }
                    );
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    protected virtual bool ShouldShow()
    {
        // Without a server time, marked by -1, the egg stays hidden.
        if (InGameTimer.ServerTime == -1)
            return false;
        int RESULT_CHANCE = 0;
        int rnd = Calculation.UnityRandomWithSeed(GetRandomSeed(), 0, 100);
        return rnd < RESULT_CHANCE;
    }
    int GetRandomSeed()
    {

        // Integer division gives whole days, so the seed changes once a day: ServerTime 172800
        // with id 3 gives day 2 and seed 2 * 4 + 5 = 13, used for both the show roll and the skin.
        int dayCount = InGameTimer.ServerTime / 3600 / 24;
        int rndSeedWithOffsetGoldenChest = dayCount * (id + 1) + iSeed;
        return rndSeedWithOffsetGoldenChest;
    }

    protected virtual void HandleShouldShow()
    {
        var easterEggCollected = UIEasterEggManager.Instance.GetEasterEggCollected(id);
        // A collected egg stays hidden until UIEasterEggManager clears its flag on a new day.
        if (easterEggCollected)
        {
            Hide();
        }
        else
        {
            var shouldShow = ShouldShow();
            if (shouldShow)
            {
                Show();
            }
            else
            {
                Hide();
            }
        }
    }

    private void OnDestroy()
    {
        // The timer events are static, so they are detached here to stop them calling into a
        // destroyed egg.
        InGameTimer.OnServerTimeUpdated -= OnServerTimeUpdated;
        InGameTimer.OnNewDay -= OnNewDay;
    }

    void OnServerTimeUpdated(int currentTime)
    {
        HandleShouldShow();
    }

    private void OnNewDay(DateTime date)
    {
        HandleShouldShow();
    }
}
