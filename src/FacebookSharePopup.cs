/*
 * Popup that shows the player's stats for sharing, next to grids of hero and artifact icons.
 * InitPopup creates one icon per hero and artifact id and records each added id, so running it
 * again never duplicates icons. PopupDidShow then applies each icon's lock state again and fills
 * the stat labels from the current DataCenter and save values. Sprites come from a Resources asset
 * loaded on first enable and shared statically across instances.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Collections.Generic;

using CalviNor;

public class FacebookSharePopup : SimplePopup {
	[SerializeField]
	private GridLayoutGroup masterIconGroup;
	[SerializeField]
	private GridLayoutGroup artifactIconGroup;
	[SerializeField]
	private GameObject iconPrefab;
	[SerializeField]
	private TextMeshProUGUI stageText, prestigeText, monsterDefeatedText, totalHitsText;
	[SerializeField]
	private TextMeshProUGUI masterDPSText, totalTapDamageText;

	private string  artifactIconKey = "icon_artifacts_";
	private List<int> addMasterNum = new List<int> ();
	private List<int> addArtifactNum = new List<int> ();

	private static SpriteReference sprites;
	protected void OnEnable()
	{
		if (sprites == null) {
			sprites = Resources.Load<SpriteReference> ("ImageDic/FacebookShareImages");
		}
	}

	protected override void InitPopup ()
	{
		base.InitPopup ();
		// Ids run from 1 up to Count minus 1, e.g. a Count of 5 gives icons 1 to 4.
		for (int i=1; i<DataCenter.HeroDataDic.Count; i++) {
			if (!addMasterNum.Contains (i)) {
				// Created at the popup's position, then parented without keeping its world
				// position, so the grid layout places it.
				GameObject addObj = (GameObject)Instantiate (iconPrefab, this.transform.position, this.transform.rotation);
				SimpleIcon icon = addObj.GetComponent<SimpleIcon> ();
				addObj.transform.SetParent (masterIconGroup.transform, false);
				addObj.transform.name = "HeroIcon" + i;

				icon.Id = i;
				icon.Type = "master";
				icon.SetLock ();
				addObj.transform.localScale = new Vector3 (1, 1, 1);
				// Hero icons take their sprite name from the hero data; artifact icons below build
				// it from the key prefix plus the id, e.g. icon_artifacts_3.
				icon.SetIconImage (sprites.GetSpriteByName (DataCenter.HeroDataDic [i].Icon));
				icon.SetLockImage (sprites.GetSpriteByName ("icon_hero_lock"));
				addMasterNum.Add (i);
			}

		}
		for (int i=1; i<DataCenter.ArtifactDataDic.Count; i++) {
			if (!addArtifactNum.Contains (i)) {
				GameObject addObj = (GameObject)Instantiate (iconPrefab, this.transform.position, this.transform.rotation);

				SimpleIcon icon = addObj.GetComponent<SimpleIcon> ();
				addObj.transform.SetParent (artifactIconGroup.transform, false);
				addObj.transform.name = "ArtifactIcon" + i;
				icon.Id = i;
				icon.Type = "artifact";
				addObj.transform.localScale = new Vector3 (1, 1, 1);
				icon.SetIconImage (sprites.GetSpriteByName (artifactIconKey + i));
				icon.SetLockImage (sprites.GetSpriteByName ("icon_hero_lock"));
				icon.SetLock ();
				addArtifactNum.Add (i);
			}
		}
	}
	public override void PopupDidShow ()
	{
		base.PopupDidShow ();
		RefreshIcons ();

		setStatistics ();
	}
	public override void Close ()
	{
		base.Close ();
	}
	/// <summary>
	/// Values use ToDecimalDisplay except the round and prestige counts, which use plain ToString.
	/// </summary>
	public void setStatistics(){
		stageText.text = DataCenter.Instance.CurrentStage.CurrentRound.ToString();
		masterDPSText.text = DataCenter.Instance.TotalHeroDPS.ToDecimalDisplay();
		totalTapDamageText.text = DataCenter.Instance.GetTapDamage ().ToDecimalDisplay ();
		totalHitsText.text = GameSave.TapAllTimes.ToDecimalDisplay ();
		monsterDefeatedText.text = GameSave.TotalMonstersDefeated.ToDecimalDisplay ();
		prestigeText.text = GameSave.PrestigeTimes.ToString();
    }
	private void RefreshIcons()
	{
		// Passing true includes inactive icons, so hidden ones are refreshed too.
		SimpleIcon[] heroIcons = masterIconGroup.gameObject.GetComponentsInChildren<SimpleIcon>(true);
		foreach(var icon in heroIcons) {
			icon.SetLock ();
		}

		SimpleIcon[] artifactIcons = artifactIconGroup.gameObject.GetComponentsInChildren<SimpleIcon>(true);
		foreach(var icon in artifactIcons) {
			icon.SetLock ();
		}
	}
}
