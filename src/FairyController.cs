/*
 * Runs the fairy bonus button. A repeating Timer counts down to the next appearance, and the
 * button label shows the remaining time. When the timer runs out, the label switches to the
 * collect text. Clicking the button picks a random fairy effect and shows it through
 * ActionController. The remaining time is saved to GameSave when the component is disabled and
 * restored by InitFairy. The class also spawns pooled gift and rain effects, and MakeItRain drops
 * them in timed waves from the top of the screen.
 */
using CalviNor;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class FairyController : SceneInstance<FairyController> {

    private Timer fairyTimer;
    private bool isColletedBonus = false;
    private bool isTimeout = false;
    protected bool isReadyForCollect;
    protected FairyEffectData fairyBonus;
    private FairyUIButton fairy;

    private void Awake()
    {
        instance = this;
    }

    public Timer FairyTimer
    {
        get
        {
            return fairyTimer;
        }
    }

    public FairyEffectData FairyBonus
    {
        get
        {
            return fairyBonus;
        }
    }

    /// <summary>
    /// The button prefab is instantiated into the "ButtonLayoutGroupRight" container on first
    /// access and then reused.
    /// </summary>
    public FairyUIButton Fairy
    {
        get
        {
            if (fairy == null)
            {
                fairy = Resources.Load<GameObject>("Prefab/FairyButton").ToInstantiate(ContainerManager.Instance.GetContainerByName("ButtonLayoutGroupRight")).GetComponent<FairyUIButton>();
            }
            return fairy;
        }
    }

    /// <summary>
    /// Effects come from a reuse pool. Each is parented under this object, and its scale is reset
    /// to one so it does not inherit scale from a previous parent.
    /// </summary>
    public GiftEffectHandler GetGiftEffect()
    {
        GameObject gift = ReuseableObjectManager.Instantiate("Prefab/Effect/GiftEffect",Vector3.zero,Quaternion.identity);
        gift.transform.SetParent(transform);
        gift.transform.localScale = Vector3.one;
        return gift.GetComponent<GiftEffectHandler>();
    }

    public GiftEffectHandler GetRainEffect()
    {
        GameObject gift = ReuseableObjectManager.Instantiate("Prefab/Effect/RainEffect", Vector3.zero, Quaternion.identity);
        gift.transform.SetParent(transform);
        gift.transform.localScale = Vector3.one;
        return gift.GetComponent<GiftEffectHandler>();
    }

    void Start()
    {
        // Only when no tutorial runs (as TutorialController.Start decides from the same save);
        // otherwise EndOfRountineTutorial starts the fairy.
        if (GameSave.GeneralTutorial == -1 || GameSave.GeneralTutorial >= 11)
        {
            InitFairy();
        }
    }

    public void InitFairy()
    {
        Fairy.FairyButton.onClick.AddListener(ShowBonus);
        fairyTimer = new Timer(0, DataCenter.Instance.GetFairyFrequency(), false);
        fairyTimer.OnTimeIsUp += ShowFairy;
        fairyTimer.OnCounting += OnFairyCounting;
        Reset();
        // A saved countdown of -1 means there is nothing to restore.
        if (GameSave.FairyCountDown != -1)
        {
            fairyTimer.SetRemainTime(GameSave.FairyCountDown);
        }
    }

    public void ShowFairy(int timerId)
    {
        Fairy.TimeText.text = Localization.Get("txt_daily_bonus_collect_btn");
        isReadyForCollect = true;
    }

    public void OnFairyCounting(float progress, float duration)
    {
        Fairy.TimeText.text = progress.ToTimeFormat();
    }

    public void Reset()
    {
        fairyTimer.Reset(DataCenter.Instance.GetFairyFrequency());
        fairyTimer.StartTimer();
        isReadyForCollect = false;
    }

    /// <summary>
    /// The saved countdown is cleared to -1 so that the next InitFairy does not restore a stale
    /// time. The popup is told whether the timer is still counting. The stage id is rounded to 100
    /// and the prestige count to 10 before logging.
    /// </summary>
    public void ShowBonus()
    {
        Singleton<SoundManager>.Instance.Play("OrkoClick");
        GameSave.FairyCountDown = -1;
        fairyBonus = DataCenter.Instance.GetRandomFairyData();
        SceneInstance<ActionController>.Instance.ShowFairyPopopup(fairyBonus, FairyTimer.IsCounting);

        Dictionary<string, string> parameter = new Dictionary<string, string>();
        parameter.Add("Current_Stage: ", PluginWrapper.Instance.FlurryParamRounding(DataCenter.Instance.CurrentStage.Data.Id, 100));
        parameter.Add("Fairy_Effect: ", fairyBonus.Name);
        parameter.Add("Prestige_Count: ", PluginWrapper.Instance.FlurryParamRounding(GameSave.PrestigeTimes, 10));
        PluginWrapper.Instance.LogFlurryEvent("Orko_Clicked", parameter);
    }

    /// <summary>
    /// The number of waves is capped at the amount, and each wave spawns ceil(amount / waves)
    /// effects. For example, amount 10 with 3 waves gives 4, 4 and 2 effects, 0.1 s apart. Amount 0
    /// gives 0 waves and spawns nothing.
    /// </summary>
    public IEnumerator MakeItRain(MethodVector explosionCallback, int amount,int round)
    {
        Vector3 left = InGameCoordinate.Instance.GetCoordinate(Horizontal.Left, Vertical.Top);
        Vector3 right = InGameCoordinate.Instance.GetCoordinate(Horizontal.Right, Vertical.Top);
        round = Mathf.Min(amount, round);
        int eachRound = Mathf.CeilToInt((float)amount / (float)round);
        int count = 0;
        for (int i = 0; i < round; i++)
        {
            for (int j = 0; j < eachRound && count < amount; j++)
            {
                // The spawn x is random between the top-left and top-right screen coordinates, and
                // y is the top edge.
                Vector3 randomPosition = new Vector3(Random.Range(left.x, right.x), left.y);
                GenerateRainEffect(randomPosition, explosionCallback);
                count++;
            }
            yield return new WaitForSeconds(0.1f);
        }
    }

    public void GenerateRainEffect(Vector3 fromPosition, MethodVector explosionCallback)
    {
        GiftEffectHandler giftEffectHandler = GetRainEffect();
        // The callback is assigned before Play so the effect can report its explosion position. A
        // pooled object may come back inactive, so it is activated here.
        giftEffectHandler.Callback = explosionCallback;
        giftEffectHandler.Play(fromPosition);
        if (!giftEffectHandler.gameObject.activeSelf)
        {
            giftEffectHandler.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Storing the remaining time lets the next InitFairy continue the countdown.
    /// </summary>
    private void OnDisable()
    {
        if (fairyTimer != null) {
            GameSave.FairyCountDown = fairyTimer.RemainTime;
        }
    }
}
