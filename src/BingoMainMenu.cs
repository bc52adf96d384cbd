/*
 * Builds the bingo board view and keeps it in sync with BingoController.Instance.Bingo. Awake
 * creates one BingoNumber cell per square, and RefreshBoard copies numbers and hit states into
 * them. While enabled, the menu marks hit squares, zooms newly completed lines with a sound, draws
 * a sprite over each completed line, counts down to midnight and shows the prize popup.
 * showingNewLineAnimation and callbackForAnimation together hold back the prize popup until the
 * 1.6-second line animation has ended.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CalviNor;
using UnityEngine;
using UnityEngine.UI;


public class BingoMainMenu : MonoBehaviour
{
    /// <summary>
    /// Seconds ExecuteAnimationCallback waits before it clears showingNewLineAnimation and runs any
    /// deferred callback.
    /// </summary>
    protected const float animationTime = 1.6f;

    /// <summary>
    /// Indexed [X, Y] to match Point. InitBoard fills it, and it must exist before any refresh or
    /// status call.
    /// </summary>
    public BingoNumber[,] NumberInstances;

    [SerializeField]
    protected RectTransform bingoBoard;
    [SerializeField]
    protected RectTransform bingoBoardFrame;
    [SerializeField]
    protected RectTransform lineContainer;
    /// <summary>
    /// Line sprites reused between RefreshLine calls. Index i draws bingo.Lines[i], and any extra
    /// sprites are hidden.
    /// </summary>
    public List<GameObject> Lines = new List<GameObject>();
    [SerializeField]
    protected TMPro.TextMeshProUGUI countDown;
    [SerializeField]
    protected TMPro.TextMeshProUGUI lineCount;

    /// <summary>
    /// True from the start of a new-line animation until ExecuteAnimationCallback's wait ends.
    /// While it is set, OnPrizesAdded defers the popup.
    /// </summary>
    protected bool showingNewLineAnimation;
    protected MethodVoid callbackForAnimation;

    private void OnEnable()
    {
        RefreshBoard();
        lineCount.text = "Bingo: " + BingoController.Instance.Bingo.Lines.Count;
        BingoController.OnBingoCollected += OnBingoCollected;
        InGameTimer.TimeUpdateEvent += TimeUpdateEvent;
        BingoController.OnPrizesAdded += OnPrizesAdded;
        BingoController.OnBoardReset += RefreshBoard;
    }

    private void OnDisable()
    {
        BingoController.OnBingoCollected -= OnBingoCollected;
        InGameTimer.TimeUpdateEvent -= TimeUpdateEvent;
        BingoController.OnPrizesAdded -= OnPrizesAdded;
        BingoController.OnBoardReset -= RefreshBoard;
        // Cleared so a later enable is not blocked from animating by a stale flag.
        showingNewLineAnimation = false;
    }

    private void TimeUpdateEvent()
    {
        // Counts down to the next local midnight by taking tomorrow's date at 00:00 and
        // subtracting now. For example, 22:30:00 gives 5400 seconds.
        DateTime date = DateTime.Now.AddDays(1);
        DateTime dt = new DateTime(date.Year, date.Month, date.Day);
        countDown.text = ((int)(dt - DateTime.Now).TotalSeconds).ToTimeFormat();
    }

    public void OnPrizesAdded()
    {
        // During an animation the popup is stored and run once the wait ends. Several calls
        // overwrite the same slot, so the popup opens only once.
        if (showingNewLineAnimation)
        {
            callbackForAnimation = ShowPrizePopup;
        }
        else
        {
            ShowPrizePopup();
        }
    }

    public void ShowPrizePopup()
    {
        Dictionary<string, int> reward = BingoController.Instance.GetTotalPrize();
        // No popup opens when GetTotalPrize returns null or an empty dictionary.
        if (reward != null && reward.Count > 0)
        {
            Hashtable popupProperty = new Hashtable();
            popupProperty["RewardDic"] = reward;
            popupProperty[PopupProperty.Prefab] = PopupManager.Instance.GetPopupPrefab(PopupPrefab.BingoPrizesCollectPopup);
            PopupManager.Instance.ShowPopup(popupProperty);
        }
    }

    public void NewLineAnimation()
    {
        // The animation runs only when unplayed new lines exist and none is already running. In
        // every case the line sprites are redrawn afterwards.
        if (BingoController.Instance.NewLines.Count > 0 && !showingNewLineAnimation)
        {
            GameObject bingo = ReuseableObjectManager.Instantiate("Prefab/Effect/bingo", SceneInstance<TopUIEffect>.Instance.transform);
            foreach (BoardLine line in BingoController.Instance.NewLines)
            {
                foreach (Point p in line.Line)
                {
                    NumberInstances[p.X, p.Y].PlayZoomAnimation();
                }
            }

            // Emptying NewLines stops the same lines from zooming again on the next call.
            BingoController.Instance.ClearNewLine();
            showingNewLineAnimation = true;
            StartCoroutine(ExecuteAnimationCallback());
        }
        RefreshLine(BingoController.Instance.Bingo);
    }

    private IEnumerator ExecuteAnimationCallback()
    {
        // The sound starts at the beginning of the wait, together with the zoom.
        Singleton<SoundManager>.Instance.Play("BingoScore");
        yield return new WaitForSeconds(BingoMainMenu.animationTime);
        showingNewLineAnimation = false;

        if (callbackForAnimation != null)
        {
            callbackForAnimation();
            callbackForAnimation = null;
        }
    }

    public void OnBingoCollected(bool isHit, Point point, List<BoardLine> lines)
    {
        if (isHit)
        {
            SetNumberStatus(point, BingoNumber.NumberBoardStatus.Hit);
            if (lines != null && lines.Count > 0)
            {
                foreach (BoardLine line in lines)
                {
                    foreach (Point p in line.Line)
                    {
                        SetNumberStatus(p, BingoNumber.NumberBoardStatus.HitLine);
                    }
                }
                // The sound plays here unless this call started a new animation, because
                // ExecuteAnimationCallback then plays it itself.
                bool wasShowing = showingNewLineAnimation;
                NewLineAnimation();
                if (wasShowing || !showingNewLineAnimation)
                    Singleton<SoundManager>.Instance.Play("BingoScore");
            }
        }
        // The line count is refreshed on both hits and misses.
        lineCount.text = "Bingo: " + BingoController.Instance.Bingo.Lines.Count;
    }

    public void SetNumberStatus(Point point, BingoNumber.NumberBoardStatus status)
    {
        NumberInstances[point.X, point.Y].SetNumberBoardStatus(status);
    }

    private void Awake()
    {
        InitBoard(BingoController.Instance.Bingo);
    }

    public void InitBoard(Bingo bingo)
    {
        // Cells are created with row i outer and column j inner and stored at [j, i], so child
        // order under bingoBoard matches X = j, Y = i. Each frame instance is only parented under
        // bingoBoardFrame and is not kept.
        NumberInstances = new BingoNumber[bingo.Dimension, bingo.Dimension];
        for (int i = 0; i < bingo.Dimension; i++)
        {
            for (int j = 0; j < bingo.Dimension; j++)
            {
                GameObject board       = ReuseableObjectManager.Instantiate("Prefab/NumberBoard", bingoBoard);
                GameObject boardFrame  = ReuseableObjectManager.Instantiate("Prefab/NumberBoardFrame", bingoBoardFrame);
                BingoNumber bingoNumber = board.GetComponent<BingoNumber>();
                NumberInstances[j, i] = bingoNumber;
            }
        }
    }

    public void RefreshBoard()
    {
        RefreshBoard(BingoController.Instance.Bingo);
    }

    public void RefreshBoard(Bingo bingo)
    {
        for (int i = 0; i < bingo.Dimension; i++)
        {
            for (int j = 0; j < bingo.Dimension; j++)
            {
                BingoNumber instance = NumberInstances[j, i];
                instance.SetNumber(bingo.Board[j, i]);
                // HitLine takes priority over Hit, so a filled square that belongs to a completed
                // line shows as HitLine.
                if (bingo.LineHit[j, i])
                {
                    instance.SetNumberBoardStatus(BingoNumber.NumberBoardStatus.HitLine);
                }
                else
                {
                    instance.SetNumberBoardStatus(bingo.FilledBoard[j, i] ? BingoNumber.NumberBoardStatus.Hit : BingoNumber.NumberBoardStatus.Normal);
                }
            }
        }
    }

    public void RefreshLine(Bingo bingo)
    {
        int i = 0;
        for (; i < bingo.Lines.Count; i++)
        {
            // Line[2] serves as the midpoint, so every line needs at least three points. On a
            // five-point line it is the middle square.
            Point head      = bingo.Lines[i].Line[0];
            Point tail      = bingo.Lines[i].Line[bingo.Lines[i].Line.Count - 1];
            Point center    = bingo.Lines[i].Line[2];
            Vector3 headP   = NumberInstances[head.X, head.Y].transform.position;
            Vector3 lastP   = NumberInstances[tail.X, tail.Y].transform.position;
            // The angle from head to tail, in degrees, turns the sprite along the line.
            float angle     = PGMath.Angle2D(headP, lastP).RadiansToAngle();
            // A sprite already at index i is reused; otherwise a new one is loaded from Resources
            // and appended.
            if ((Lines.Count - 1) >= i)
            {
                Lines[i].gameObject.SetActive(true);
                Lines[i].transform.eulerAngles = new Vector3(0, 0, angle);
                Lines[i].transform.localScale = new Vector3(Vector3.Distance(headP,lastP) * 110.0f , 15f, 1);
                Lines[i].transform.position = NumberInstances[center.X, center.Y].transform.position;
            }
            else
            {
                GameObject temp = (Resources.Load("Prefab/Line") as GameObject).ToInstantiate(lineContainer);
                temp.transform.position = NumberInstances[center.X, center.Y].transform.position;
                // The scale is set from world distance times 110 for the length and
                // 15 for the thickness; reused lines are rescaled the same way.
                temp.transform.localScale = new Vector3(Vector3.Distance(headP,lastP) * 110.0f , 15f, 1);
                Debug.Log("Distance: "+ Vector3.Distance(headP,lastP));
                temp.transform.eulerAngles = new Vector3(0, 0, angle);
                Lines.Add(temp);
            }
        }
        // Sprites past the current line count are hidden, not destroyed, so a reset board with
        // fewer lines can reuse them later.
        for (; i < Lines.Count; i++)
        {
            Lines[i].gameObject.SetActive(false);
        }
    }
}
