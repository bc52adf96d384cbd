/*
 * Popup listing collected bingo prizes. Each entry of the RewardDic parameter becomes a
 * PrizeReward row with an icon and an "x N" count, and the collect button hands off to
 * BingoController before closing. Row objects are pooled in rewardObjectList across showings.
 */
using CalviNor;
using System;
using System.Collections.Generic;
using UnityEngine;

public class BingoPrizesCollectPopup : SimplePopup
{
    [SerializeField]
    protected RectTransform rewardContent;

    /// <summary>
    /// Maps reward keys to sprite names in BingoController's sprite set; a reward key missing here
    /// throws KeyNotFoundException while the popup fills.
    /// </summary>
    public Dictionary<string, string> rewardIconDic = new Dictionary<string, string>
	{
		{
			"Bingo",
			"icon_points_1"
		},
		{
			"Gem",
			"icon_bingo_6"
		},
		{
			"Medal",
			"icon_bingo_9"
		},
		{
			"TimeTravelPotion",
			"icon_bingo_11"
		},
		{
			"easter_2_headpiece",
			"icon_bingo_1"
		},
		{
			"easter_2_weapon",
			"icon_bingo_3"
		},
		{
			"easter_2_outfit",
			"icon_bingo_2"
		},
		{
			"fx_06",
			"icon_bingo_4"
		}
	};

    protected List<GameObject> rewardObjectList = new List<GameObject>();


    protected override void InitPopup()
    {
        base.InitPopup();
        Dictionary<string, int> dictionary = (Dictionary<string, int>)parameters["RewardDic"];
        // A null dictionary leaves the pooled rows as they were.
        if (dictionary != null)
        {
            int index = 0;
            foreach (KeyValuePair<string, int> item in dictionary)
            {
                GameObject gameObject;
                // Reuses the pooled row at this index if one exists, otherwise instantiates a new
                // one; e.g. 3 pooled rows and 5 rewards reuses rows 0-2 and creates rows 3-4.
                if (rewardObjectList.Count - 1 >= index)
                {
                    gameObject = rewardObjectList[index];
                }
                else
                {
                    gameObject = ((Resources.Load("Prefab/PrizeReward") as GameObject).ToInstantiate(rewardContent));
                    rewardObjectList.Add(gameObject);
                }
                gameObject.SetActive(true);
                PrizeReward component = gameObject.GetComponent<PrizeReward>();
                component.Set(BingoController.Sprites.GetSpriteByName(rewardIconDic[item.Key]), "x " + item.Value.ToString());
                index++;
            }
            // Hides surplus rows left from a longer earlier list; e.g. 5 pooled rows and 2 rewards
            // hides rows 2-4.
            while (index < rewardObjectList.Count)
            {
                rewardObjectList[index].SetActive(false);
                index++;
            }
        }
    }

    public void CollectPrizes()
    {
        SceneInstance<BingoController>.Instance.CollectPrizes();
        Close();
    }
}
