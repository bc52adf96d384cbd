using System.Collections.Generic;
using CalviNor;
using UnityEngine.SocialPlatforms;

#if UNITY_IOS
using UnityEngine.SocialPlatforms.GameCenter;
#endif

public class AchievementHandler : GameSaveObject
{
	public static AchievementHandler Instance;

	public static event MethodInt OnAchievementCompleted;

	private const string defeatMonstersId = "GPGS_ACHIEVEMENT_ID_00";
	private const string collectGoldId = "GPGS_ACHIEVEMENT_ID_01";
	private const string reachStageId = "GPGS_ACHIEVEMENT_ID_02";
	private const string collectKeysId = "GPGS_ACHIEVEMENT_ID_03";
	private const string ownArtifactsId = "GPGS_ACHIEVEMENT_ID_04";
	private const string salvageArtifactsId = "GPGS_ACHIEVEMENT_ID_05";
	private const string reachMasterDPSId = "GPGS_ACHIEVEMENT_ID_06";
	private const string defeatBossesId = "GPGS_ACHIEVEMENT_ID_07";
	private const string tapTapTapId = "GPGS_ACHIEVEMENT_ID_08";
	private const string timeTravelId = "GPGS_ACHIEVEMENT_ID_09";
	private const string levelUpMastersId = "GPGS_ACHIEVEMENT_ID_10";
	private const string defeatImpsId = "GPGS_ACHIEVEMENT_ID_11";
	private const string getOrkoPresentsId = "GPGS_ACHIEVEMENT_ID_12";
	private const string getCriticalHitsId = "GPGS_ACHIEVEMENT_ID_13";
	private const string castSkillsId = "GPGS_ACHIEVEMENT_ID_14";
	private const string tapWeakPointsId = "GPGS_ACHIEVEMENT_ID_15";

	private const string highRoundLeaderboard = "GPGS_LEADERBOARD_ID_HIGHEST_STAGE"; //Highest Stage

	private List<string> GPGSAchievements = new List<string>();
	Dictionary<int, double> checkList = new Dictionary<int, double>();
	Dictionary<int, double> progressList = new Dictionary<int, double>();

	long tapAllTimes = 0;
	int criticalHitTimes = 0;
	int weakPointTimes = 0;
	int killedMonster = 0;
	int killedBoss = 0;
	int killedChestMonster = 0;
	double collectedGold = 0;
	int heroLevelUpTimes = 0;
	long collectedRelics = 0;
	int castSkillTimes = 0;
	int reviveHeroTimes = 0;
	int salvagedArtifact = 0;
	int fairyCollectedTimes = 0;

	protected override void Awake()
	{
		base.Awake();
		Instance = this;
	}

	void OnEnable()
	{
		ActionController.OnTap += OnTap;
		ActionController.OnAttacked += OnAttacked;
		ActionController.OnMonsterBeKilled += OnMonsterBeKilled;
		ActionController.OnActiveSkillUsed += OnActiveSkillUsed;
		ActionController.OnPremiumCurrencyIncreased += OnPremiumCurrencyIncreased;
		ActionController.OnMainCurrencyIncreased += OnMainCurrencyIncreased;
		ActionController.OnRelicsIncreased += OnRelicsIncreased;
		ActionController.OnHeroUpgraded += OnHeroUpgraded;
		ActionController.OnHeroPurchased += OnHeroPurchased;
		ActionController.OnHeroRevived += OnHeroRevived;
		ActionController.OnActiveSkillUpgraded += OnActiveSkillUpgraded;
		ActionController.OnPassiveSkillUpgraded += OnPassiveSkillUpgraded;
		ActionController.OnArtifactUpgraded += OnArtifactPurchased;
		ActionController.OnArtifactPurchased += OnArtifactPurchased;
		ActionController.OnArtifactSold += OnArtifactSold;
		ActionController.OnStorePurchased += OnStorePurchased;
		ActionController.OnStageCompleted += OnStageCompleted;
		ActionController.OnGamePrestiged += OnGamePrestiged;
		ActionController.OnFairyPresentCollected += OnFairyPresentCollected;
		DataCenter.OnHeroDPSUpdated += OnDPSUpdated;
	}

	void OnDisable()
	{
		ActionController.OnTap -= OnTap;
		ActionController.OnAttacked -= OnAttacked;
		ActionController.OnMonsterBeKilled -= OnMonsterBeKilled;
		ActionController.OnActiveSkillUsed -= OnActiveSkillUsed;
		ActionController.OnPremiumCurrencyIncreased -= OnPremiumCurrencyIncreased;
		ActionController.OnMainCurrencyIncreased -= OnMainCurrencyIncreased;
		ActionController.OnRelicsIncreased -= OnRelicsIncreased;
		ActionController.OnHeroUpgraded -= OnHeroUpgraded;
		ActionController.OnHeroPurchased -= OnHeroPurchased;
		ActionController.OnHeroRevived -= OnHeroRevived;
		ActionController.OnActiveSkillUpgraded -= OnActiveSkillUpgraded;
		ActionController.OnPassiveSkillUpgraded -= OnPassiveSkillUpgraded;
		ActionController.OnArtifactUpgraded -= OnArtifactPurchased;
		ActionController.OnArtifactPurchased -= OnArtifactPurchased;
		ActionController.OnArtifactSold -= OnArtifactSold;
		ActionController.OnStorePurchased -= OnStorePurchased;
		ActionController.OnStageCompleted -= OnStageCompleted;
		ActionController.OnGamePrestiged -= OnGamePrestiged;
		ActionController.OnFairyPresentCollected -= OnFairyPresentCollected;
		DataCenter.OnHeroDPSUpdated -= OnDPSUpdated;
	}

	void Start()
	{
		#if UNITY_IOS
		// Show the default completion banner when achievements are unlocked
		GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
		#endif

		SetGPGSList();

		TryPostAchievementsAgain();

		InvokeRepeating("ReportGPGSLeaderboard", 60, 60);
	}

	void OnTap()
	{
		tapAllTimes++;

		VerifyProgress((int)Achievement.TAP_TAP_TAP, tapAllTimes);
	}

	void OnAttacked(AttackType type)
	{
		switch (type)
		{
		case AttackType.Advance:
			weakPointTimes++;
			VerifyProgress((int)Achievement.TAP_WEAK_POINT, weakPointTimes);
			criticalHitTimes++;
			VerifyProgress((int)Achievement.GET_CRITICAL_HIT, criticalHitTimes);
			break;
		case AttackType.Critical:
			criticalHitTimes++;
			VerifyProgress((int)Achievement.GET_CRITICAL_HIT, criticalHitTimes);
			break;
		case AttackType.WeakPoint:
			weakPointTimes++;
			VerifyProgress((int)Achievement.TAP_WEAK_POINT, weakPointTimes);
			break;
		}
	}

	void OnMonsterBeKilled(EnemyType type)
	{
		switch (type)
		{
		case EnemyType.Boss:
			killedBoss++;
			VerifyProgress((int)Achievement.DEFEAT_BOSSES, killedBoss);
			break;
		case EnemyType.ChestMonster:
			killedChestMonster++;
			VerifyProgress((int)Achievement.DEFEAT_IMPS, killedChestMonster);
			break;
		case EnemyType.NormalMonster:
			killedMonster++;
			VerifyProgress((int)Achievement.DEFEAT_MONSTERS, killedMonster);
			break;
		}
	}

	void OnActiveSkillUsed(int id)
	{
		castSkillTimes++;
		VerifyProgress((int)Achievement.CAST_SKILLS, castSkillTimes);
	}

	void OnPremiumCurrencyIncreased(long amount)
	{
	}

	void OnMainCurrencyIncreased(double amount)
	{
		if (amount > 0)
		{
			collectedGold += amount;
			VerifyProgress((int)Achievement.COLLECT_GOLD, collectedGold);
		}
	}

	void OnRelicsIncreased(long amount)
	{
		if (amount > 0)
		{
			collectedRelics += amount;
			VerifyProgress((int)Achievement.COLLECT_KEYS, collectedRelics);
		}
	}

	void OnHeroPurchased(int id)
	{
		OnHeroUpgraded(id, 1);
	}

	void OnHeroUpgraded(int id, int amount)
	{
		if (id != 0)
		{
			heroLevelUpTimes += amount;
			VerifyProgress((int)Achievement.LEVEL_UP_MASTERS, heroLevelUpTimes);
		}
	}

	void OnHeroRevived(int id)
	{
		reviveHeroTimes++;
		VerifyProgress((int)Achievement.REVIVE_HERO, reviveHeroTimes);
	}

	void OnActiveSkillUpgraded(int id)
	{
	}

	void OnPassiveSkillUpgraded(int id)
	{
	}

	void OnArtifactUpgraded(int id)
	{
	}

	void OnArtifactPurchased(int id)
	{
		int count = DataCenter.Instance.ArtifactsList.Count;
		VerifyProgress((int)Achievement.OWN_ARTIFACTS, count);
	}

	void OnArtifactSold(int id)
	{
		salvagedArtifact++;
		VerifyProgress((int)Achievement.SALVAGE_ARTIFACTS, salvagedArtifact);
	}

	void OnStorePurchased(int id)
	{
	}

	void OnStageCompleted(int level)
	{
		VerifyProgress((int)Achievement.REACH_STAGES, level + 1);
	}

	void OnGamePrestiged(long amount)
	{
		VerifyProgress((int)Achievement.TIME_TRAVEL, GameSave.PrestigeTimes);
	}

	void OnFairyPresentCollected()
	{
		fairyCollectedTimes++;
		VerifyProgress((int)Achievement.COLLECT_ORKO_PRESENTS, fairyCollectedTimes);
	}

	void OnDPSUpdated(double dps)
	{
		VerifyProgress((int)Achievement.REACH_MASTER_DPS, dps);
	}

	#region GameSave API

	public override void Save()
	{
		foreach (var kvp in checkList)
		{
			GameSave.SetAchievementProgress(kvp.Key, progressList[kvp.Key]);
		}

		GameSave.TapAllTimes = tapAllTimes;
		GameSave.KilledMonster = killedMonster;
		GameSave.KilledBoss = killedBoss;
		GameSave.KilledChestMonster = killedChestMonster;
		GameSave.CollectedGold = collectedGold;
		GameSave.HeroLevelUpTimes = heroLevelUpTimes;
		GameSave.CriticalHit = criticalHitTimes;
		GameSave.WeakPointHit = weakPointTimes;
		GameSave.CollectedRelics = collectedRelics;
		GameSave.CastSkills = castSkillTimes;
		GameSave.RevivedHeroes = reviveHeroTimes;
		GameSave.SalvagedArtifacts = salvagedArtifact;
		GameSave.GetFairy = fairyCollectedTimes;
	}

	public override void Load()
	{
		foreach (var kvp in DataCenter.AchievementsList)
		{
			int currLevel = GameSave.GetAchievementLevel(kvp.Key);
			if (currLevel < kvp.Value.Condition.Count)
			{
				checkList.Add(kvp.Key, kvp.Value.Condition[currLevel]);
				progressList.Add(kvp.Key, GameSave.GetAchievementProgress(kvp.Value.Id));
			}
		}

		tapAllTimes = GameSave.TapAllTimes;
		killedMonster = GameSave.KilledMonster;
		killedBoss = GameSave.KilledBoss;
		killedChestMonster = GameSave.KilledChestMonster;
		collectedGold = GameSave.CollectedGold;
		salvagedArtifact = GameSave.SalvagedArtifacts;
		heroLevelUpTimes = GameSave.HeroLevelUpTimes;
		criticalHitTimes = GameSave.CriticalHit;
		weakPointTimes = GameSave.WeakPointHit;
		collectedRelics = GameSave.CollectedRelics;
		castSkillTimes = GameSave.CastSkills;
		reviveHeroTimes = GameSave.RevivedHeroes;
		fairyCollectedTimes = GameSave.GetFairy;
	}

	#endregion

	public void AchievementCompleted(int id)
	{
		AchievementData achievement = DataCenter.AchievementsList[id];
		int nextLevel = GameSave.GetAchievementLevel(id) + 1;

		if (nextLevel <= 5)
		{
			Debug.Log("AchievementCompleted: " + id + " ; Level: " + (nextLevel + 1));

			GameSave.SetAchievementLevel(id, nextLevel);

			if (nextLevel >= achievement.Condition.Count)
			{
				checkList.Remove(id);
			}
			else
			{
				checkList[id] = achievement.Condition[nextLevel];
				VerifyProgress(id, progressList[id]);
			}

			try
			{
				if (OnAchievementCompleted != null)
				{
					OnAchievementCompleted(id);
				}
			}
			catch (System.Exception ex)
			{
				Debug.Log(ex.Message);
			}
		}

		ReportGPGSAchievement(id, nextLevel);
		TryPostAchievementsAgain();
	}

	void VerifyProgress(int id, double progress)
	{
		if (checkList.ContainsKey(id))
		{
			progressList[id] = progress;

			if (progress >= checkList[id])
			{
				AchievementCompleted(id);
			}
		}
	}

	public string ReportProgress(int id)
	{
		if (checkList.ContainsKey(id))
		{
			return progressList[id].ToDecimalDisplay(2) + "/" + checkList[id].ToDecimalDisplay(2);
		}
		else
		{
			return string.Empty;
		}
	}

	private void SetGPGSList()
	{
		// In the Achievement order, so an achievement's id indexes its game services id.
		GPGSAchievements.AddRange(new[] { defeatMonstersId, collectGoldId, reachStageId, collectKeysId, ownArtifactsId, salvageArtifactsId, reachMasterDPSId, defeatBossesId,
			tapTapTapId, timeTravelId, levelUpMastersId, defeatImpsId, getOrkoPresentsId, getCriticalHitsId, castSkillsId, tapWeakPointsId });
	}

	private void ReportGPGSAchievement(int id, int level)
	{
		try
		{
			bool acquired = GameSave.GetAchievementAcquired(id);

			if (level >= 3 && !acquired)
			{
				Debug.Log("GPGS ACHIEVEMENTS: " + id);

				if (AppDataManager.IsNetworkReachable)
				{
					UnityEngine.Social.ReportProgress(GPGSAchievements[id], 100.0, (bool success) =>
					{
						if (success)
						{
							Debug.Log("GPGS Achievement Success");
							GameSave.SetAchievementAcquired(id, true);

							if (GameSave.GetTryPostAchievement(id))
							{
								GameSave.SetTryPostAchievement(id, false);
							}
						}
						else
						{
							Debug.Log("Post Failed. Add Achievement Later: " + id);
							GameSave.SetTryPostAchievement(id, true);
						}
					});
				}
				else
				{
					Debug.Log("No Internet. Setting TryPostAchievement: " + id);
					GameSave.SetTryPostAchievement(id, true);
				}
			}

		}
		catch (System.Exception ex)
		{
			Debug.Log("System exception: " + ex.Message);
		}
	}

	private void ReportGPGSLeaderboard()
	{
		SceneInstance<GPGSController>.Instance.PostLeaderBoard(highRoundLeaderboard, GameSave.HighestRound);
	}

	private void TryPostAchievementsAgain()
	{
		try
		{

			if (AppDataManager.IsNetworkReachable && SceneInstance<GPGSController>.Instance.Authenticated)
			{
				UnityEngine.Social.LoadAchievements(achievements =>
				{
					if (achievements.Length > 0)
					{
						string myAchievements = "My achievements:\n";
						List<string> completedAchievements = new List<string>();

						foreach (IAchievement achievement in achievements)
						{
							myAchievements += "\t" + achievement.id + " " +
								achievement.percentCompleted + " " +
								achievement.completed + " " +
								achievement.lastReportedDate + "\n";

							if (achievement.completed)
							{
								completedAchievements.Add(achievement.id);
							}
						}

						for (int i = 0; i < completedAchievements.Count; i++)
						{
							Debug.Log("Completed Achievements: " + completedAchievements[i]);

							for (int j = 0; j < GPGSAchievements.Count; j++)
							{
								Debug.Log("GPGSAchievements: " + GPGSAchievements[j]);

								if (completedAchievements[i] == GPGSAchievements[j])
								{
									if (GameSave.GetTryPostAchievement(j))
									{
										Debug.Log("Achievement " + j + " is already completed, removing trypost");

										GameSave.SetTryPostAchievement(j, false);
									}
								}
							}
						}

						Debug.Log(myAchievements);
					}
					else
					{
						Debug.Log("No achievements returned");
					}
				});

				Debug.Log("Try post achievement again");

				for (int i = 0; i < (int)Achievement.Count; i++)
				{
					if (GameSave.GetTryPostAchievement(i))
					{
						Debug.Log("Trying Achievement: " + i);

						ReportGPGSAchievement(i, GameSave.GetAchievementLevel(i));
					}
				}
			}
		}
		catch (System.Exception ex)
		{
			Debug.Log("TryPostAchievements System exception: " + ex.Message);
		}
	}
}
