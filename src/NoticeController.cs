/*
 * Keeps the notice icons for achievements, heroes and skills in step with game state. Each
 * NoticeHead registers itself into the static NoticeDic under its NoticeType during its Awake, and
 * Start recomputes every registered type. Game events then rerun StatusChecker for the affected
 * type. A completed achievement is the exception: it switches its notice on directly.
 */
using System.Collections.Generic;
using UnityEngine;

public class NoticeController : SceneInstance<NoticeController>
{
	/// <summary>
	/// Static, so it is shared by every instance; registering a type already present replaces the
	/// old head after a log message.
	/// </summary>
	public static Dictionary<NoticeType, NoticeHead> NoticeDic = new Dictionary<NoticeType, NoticeHead>();

	private void Awake()
	{
		instance = this;
	}

	private void OnEnable()
	{
		ActionController.OnMainCurrencyIncreased += OnMainCurrencyIncreased;
		ActionController.OnHeroPurchased += OnHeroPurchased;
		ActionController.OnHeroUpgraded += OnHeroUpgraded;
		ActionController.OnActiveSkillUpgraded += OnActiveSkillUpgraded;
		AchievementHandler.OnAchievementCompleted += OnAchievementCompleted;
		ActionController.OnAchievementRewardCollected += OnAchievementRewardCollected;
	}

	private void OnDisable()
	{
		ActionController.OnMainCurrencyIncreased -= OnMainCurrencyIncreased;
		ActionController.OnHeroPurchased -= OnHeroPurchased;
		ActionController.OnHeroUpgraded -= OnHeroUpgraded;
		ActionController.OnActiveSkillUpgraded -= OnActiveSkillUpgraded;
		AchievementHandler.OnAchievementCompleted -= OnAchievementCompleted;
		ActionController.OnAchievementRewardCollected -= OnAchievementRewardCollected;
	}

	private void Start()
	{
		foreach (NoticeType key in NoticeDic.Keys)
		{
			UpdateStatus(key);
		}
	}

	public void AddNoticeHead(NoticeHead head)
	{
		if (NoticeDic.ContainsKey(head.NoticeType))
		{
			Debug.Log("Duplicated Notice");
		}
		NoticeDic[head.NoticeType] = head;
	}

	/// <summary>
	/// Throws KeyNotFoundException if no head has registered for the type.
	/// </summary>
	public void SetStatus(NoticeType type, bool isShow)
	{
		NoticeDic[type].SetStatus(isShow);
	}

	public void UpdateStatus(NoticeType type)
	{
		SetStatus(type, StatusChecker(type));
	}

	protected bool StatusChecker(NoticeType type)
	{
		switch (type)
		{
		case NoticeType.Achievement:
			// On if any achievement has an uncollected reward.
			foreach (int key in DataCenter.AchievementsList.Keys)
			{
				if (GameSave.IsAchievementReward(key))
				{
					return true;
				}
			}
			break;
		case NoticeType.Hero:
			// No hero notice during the tutorial or once HighestHero reaches 20.
			if ((TutorialController.IsTutorial || GameSave.HighestHero >= 20) ? true : false)
			{
				return false;
			}
			Hero hero;
			// On when the hero after HighestHero exists, is still at level 0 and its base price is
			// affordable; e.g. HighestHero 3 checks hero 4.
			if (DataCenter.Instance.HeroDic.TryGetValue(GameSave.HighestHero + 1, out hero) && DataCenter.Instance.MainCurrency >= (double)hero.BaseUpgradePrice && hero.Level == 0)
			{
				return true;
			}
			break;
		case NoticeType.Skill:
			if (TutorialController.IsTutorial)
			{
				return false;
			}
			foreach (ActiveSkill skill in DataCenter.Instance.ActiveSkillDynamicData.Values)
			{
				// Skill id 10 is never considered; any other skill counts when it is at level 0,
				// Vellafen's level meets its unlock level and its price is affordable.
				if (skill.Id != 10 && skill.Level == 0 && DataCenter.Instance.Vellafen.Level >= skill.UnlockLevel && DataCenter.Instance.MainCurrency >= skill.Price)
				{
					return true;
				}
			}
			break;
		}
		// Any other type, such as Child, yields false.
		return false;
	}

	private void OnMainCurrencyIncreased(double n)
	{
		UpdateStatus(NoticeType.Skill);
		UpdateStatus(NoticeType.Hero);
	}

	private void OnHeroPurchased(int id)
	{
		UpdateStatus(NoticeType.Hero);
	}

	private void OnHeroUpgraded(int id, int amount)
	{
		if (id == 0)
		{
			UpdateStatus(NoticeType.Skill);
		}
	}

	private void OnActiveSkillUpgraded(int n)
	{
		UpdateStatus(NoticeType.Skill);
	}

	private void OnAchievementCompleted(int n)
	{
		SetStatus(NoticeType.Achievement, true);
	}

	private void OnAchievementRewardCollected(int n)
	{
		UpdateStatus(NoticeType.Achievement);
	}
}
