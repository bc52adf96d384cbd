/*
 * Renders one achievement row in a table. UpdateInformations looks up the row's AchievementData by
 * RowNumber and fills in the description. UpdateProgressiveInformations then picks one of three
 * states from the saved achievement level and reward level: complete, reward waiting, or in
 * progress. UpdateInformations must run first, because it caches the data and rewardLevel fields
 * that the second method reads. A click on a waiting reward collects it, flies gems toward the
 * menu's counter and refreshes both parts of the cell.
 */
using CalviNor;
using CalviNor.UIAnimation;
using UnityEngine;
using UnityEngine.UI;

public class AchievementCell : GameTableViewCell
{
    [SerializeField]
    private Image icon;

    [SerializeField]
    private Text description;

    [SerializeField]
    private Text reward;

    [SerializeField]
    private AchievementProgressBar progressBar;

    [SerializeField]
    private Button collectButton;

    [SerializeField]
    private Text buttonDescription;

    [SerializeField]
    private NoticeIcon notice;

    [SerializeField]
    private Transform gem;

    [SerializeField]
    private StatusSetter[] statusSetters;

    private AchievementData data;

    private bool isCollective;

    private int rewardLevel;

    private int achievementReward;

    public override void UpdateInformations()
    {
        if (DataCenter.AchievementsList.TryGetValue(RowNumber, out data))
        {
            rewardLevel = GameSave.GetAchievementRewardLevel(data.Id);
            // The condition index is clamped to the last entry, so once rewardLevel reaches
            // Condition.Count (e.g. 5 rewards over 5 conditions, index 5 clamps to 4) the text
            // keeps showing the final target.
            description.text = string.Format(Localization.Get(data.Description), data.Condition[Mathf.Min(rewardLevel, data.Condition.Count - 1)].ToDecimalDisplay());
        }
    }

    public override void UpdateProgressiveInformations()
    {
        int achievementLevel = GameSave.GetAchievementLevel(data.Id);
        string asr = string.Empty;
        isCollective = false;
        // Complete only when the level is at least 5 and every earned level has been rewarded; in
        // that case the reward label is hidden.
        if (achievementLevel >= 5 && rewardLevel >= achievementLevel)
        {
            reward.gameObject.SetActive(false);
            buttonDescription.text = Localization.Get("txt_complete");
        }
        else if (rewardLevel < achievementLevel)
        {
            // Reward waiting: the reward for the first unpaid level, indexed by rewardLevel, is
            // shown and kept in achievementReward for the gem effect on click.
            isCollective = true;
            int num = GameSetting.AchievementRewardList[rewardLevel];
            achievementReward = num;
            reward.gameObject.SetActive(true);
            reward.text = "+" + num.ToString();
            buttonDescription.text = Localization.Get("txt_reward");
        }
        else
        {
            reward.gameObject.SetActive(true);
            // Still in progress: asr carries the progress text for the bar, and the reward shown
            // is the one indexed by the current achievement level.
            asr = AchievementHandler.Instance.ReportProgress(data.Id);
            reward.text = "+" + GameSetting.AchievementRewardList[achievementLevel].ToString();
            buttonDescription.text = Localization.Get("txt_reward");
        }
        progressBar.SetProgress(GameSave.GetAchievementRewardLevel(data.Id), asr);
        statusSetters.SetUIActive(isCollective);
        notice.SetStatus(isCollective);
    }

    public void OnButtonClick()
    {
        if (isCollective)
        {
            SceneInstance<ActionController>.Instance.CollectAchievementReward(data.Id);
            // At most 5 gems fly however large the reward is, aimed at the position
            // AchievementMenu stored when it last showed.
            SceneInstance<TopUIEffect>.Instance.PlayGemEffect(Mathf.Min(5, achievementReward), gem.position, AchievementMenu.GemPosition);
            UpdateInformations();
            UpdateProgressiveInformations();
            Singleton<SoundManager>.Instance.Play("GetAchievement");
        }
    }
}
