/*
 * Main-menu bingo button that shows a badge with the number of cached prizes waiting and a
 * "hits/18" label for today's bingo hits. It listens to BingoController and InGameTimer only while
 * enabled. New prizes refresh the badge, collecting prizes hides it, and a new day refreshes both
 * labels. Clicking queues the bingo popup through PopupManager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CalviNor;
using UnityEngine;
using UnityEngine.UI;


public class BingoButton : MonoBehaviour
{
    [SerializeField]
    protected TMPro.TextMeshProUGUI newLineCount;
    [SerializeField]
    protected GameObject alter;
    [SerializeField]
    protected TMPro.TextMeshProUGUI collectedCount;

    private void OnEnable()
    {
        BingoController.OnPrizesAdded += OnPrizesAdded;
        BingoController.OnPrizesCollected += OnPrizesCollected;
        BingoController.OnBingoCollected += OnBingoCollected;
        InGameTimer.OnNewDay += OnNewDay;
    }

    private void OnDisable()
    {
        BingoController.OnPrizesAdded -= OnPrizesAdded;
        BingoController.OnPrizesCollected -= OnPrizesCollected;
        BingoController.OnBingoCollected -= OnBingoCollected;
        InGameTimer.OnNewDay -= OnNewDay;
    }

    private void Start()
    {
        UpdatePrizeCount();
        // 18 is the fixed maximum shown in the label. The same literal appears in OnBingoCollected
        // and OnNewDay, so all three must change together.
        UpdateCollectedCountLabel(GameSave.TodayBingoHit, 18);
    }

    protected void OnPrizesAdded()
    {
        UpdatePrizeCount();
    }

    protected void OnPrizesCollected()
    {
        alter.SetActive(false);
    }

    /// <summary>
    /// Only a hit changes the count, so a miss leaves the label alone. It is virtual so subclasses
    /// can react differently.
    /// </summary>
    protected virtual void OnBingoCollected(bool isHit, Point hitPoint, List<BoardLine> lines)
    {
        if (isHit)
        {
            UpdateCollectedCountLabel(GameSave.TodayBingoHit, 18);
        }
    }

    public void ShowBingoBoard()
    {
        Hashtable popupProperty = new Hashtable();
        popupProperty[PopupProperty.Prefab] = PopupManager.Instance.GetPopupPrefab(PopupPrefab.BingoPopup);
        PopupManager.Instance.AddPopupToQueueAndShow(popupProperty);
    }

    public void UpdatePrizeCount()
    {
        int count = BingoController.Instance.Prizes.CachedPrizes.Count;

        // The number is written only when positive. At zero the badge is hidden, so its stale text
        // never shows.
        alter.SetActive(count > 0);
        if (count > 0)
        {
            newLineCount.text = count.ToString();
        }
    }

    protected virtual void UpdateCollectedCountLabel(int count, int max)
    {
        collectedCount.text = string.Format("{0}/{1}", count, max);
    }

    public void OnNewDay(DateTime date)
    {
        UpdatePrizeCount();
        UpdateCollectedCountLabel(GameSave.TodayBingoHit, 18);
    }
}
