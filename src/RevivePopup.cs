/*
 * Shows what a wounded hero loses and the gem cost to revive it now, for the hero id given in the
 * "id" parameter. InitPopup fills the stats, computes the cost with factor 0.7 and subscribes to
 * the hero's dead timer. The timer then updates the remaining time and closes the popup when time
 * is up, and OnDisable unsubscribes. OnClick revives with the same 0.7 factor when gems suffice,
 * otherwise opens the gem shop, and closes the popup either way.
 */
using CalviNor;
using UnityEngine;
using UnityEngine.UI;

public class RevivePopup : SimplePopup
{
    [SerializeField]
    private Image icon;

    [SerializeField] private Text description;
    [SerializeField]
    private Text dps;

    [SerializeField]
    private Text tapDamage;

    [SerializeField]
    private Text gold;

    [SerializeField]
    private Text critical;

    [SerializeField]
    private Text remainTime;

    [SerializeField]
    private Text buttonDescription;

    [SerializeField]
    private Button comfirmButton;

    [SerializeField]
    private Sprite buttonLock;
    [SerializeField]
    private Sprite buttonBlue;

    private Hero data;

    /// <summary>
    /// -1 means no hero is set, in which case OnClick only closes.
    /// </summary>
    private int heroId = -1;
    private bool enoughGem = false;
    protected override void InitPopup()
    {
        base.InitPopup();
        heroId = (int)parameters["id"];
        PluginWrapper.Instance.HeroId = heroId;
        // If the id is not in HeroDic, the texts keep their previous values and no timer events
        // are subscribed.
        if (DataCenter.Instance.HeroDic.TryGetValue(heroId, out data))
        {
            description.text = string.Format(Localization.Get("txt_master_wounded"), Localization.Get(data.Data.Name));
            icon.sprite = HeroesTableView.Sprites.GetSpriteByName(data.Data.Icon);
            dps.text = "-" + data.Damage.ToDecimalDisplay();
            DeadDataSet set = DataCenter.Instance.GetDeadDataDiffence(heroId);
            tapDamage.text = "-" + set.TapDamage.ToDecimalDisplay();
            gold.text = "-" + set.GoldModifier.ToPercentage();
            critical.text = "-" + set.CriticalDamageModifier.ToPercentage();
            long reCost;
            // The gem check is cached here, and OnClick acts on this value rather than checking
            // again; reCost is filled through the out parameter.
            enoughGem = DataCenter.Instance.CheckReviveCost(heroId, out reCost, 0.7f);
            buttonDescription.text = " " + reCost + " " + Localization.Get("txt_master_recover_now");
            // Calling CountDown once right away shows the time before the first timer tick.
            CountDown(data.DeadTime, 0f);
            data.DeadTimer.OnCounting += CountDown;
            data.DeadTimer.OnTimeIsUp += End;
        }
    }


    protected override void OnDisable()
    {
        base.OnDisable();
        // data is non-null only after a successful lookup, so a failed lookup has nothing to
        // unsubscribe.
        if (data != null)
        {
            data.DeadTimer.OnCounting -= CountDown;
            data.DeadTimer.OnTimeIsUp -= End;
        }
    }

    protected void CountDown(float remain, float total)
    {
        // The remaining seconds are rounded to the nearest whole second, for example 12.6 gives
        // 13.
        remainTime.text = Mathf.RoundToInt(remain).ToTimeFormat();
    }

    protected void End(int timerId)
    {
        Close();
    }

    public void OnClick()
    {
        if (heroId != -1)
        {
            if (enoughGem)
            {
                SceneInstance<ActionController>.Instance.InstantRevive = true;
                SceneInstance<ActionController>.Instance.ReviveHero(heroId,0.7f);
            }
            else
            {
                SceneInstance<PopupManager>.Instance.ShowGemShopPopup();
            }
        }
        Close();
    }
}
