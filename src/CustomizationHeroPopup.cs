/*
 * Drives the hero customization preview, where tapping an item puts it on the hero's Spine
 * skeleton without saving it as the selected customization. The popup shows the saved selection
 * when it opens and again after it closes, so previewed items that were not saved are dropped. The
 * main hero's level and damage are shown on opening, and the popup refreshes them whenever
 * DataCenter reports a DPS change while it is enabled. One flag, previewLongDistanceMode, is
 * shared between resetting and previewing, and it decides whether preview animations use their
 * "gun_" variants.
 */
using UnityEngine;
using UnityEngine.UI;
using CalviNor;

public class CustomizationHeroPopup : SimplePopup {
	/// <summary>
	/// Set in Awake, so it points at whichever instance woke last.
	/// </summary>
	public static CustomizationHeroPopup Instance;

	[SerializeField]
	protected Text nameText;

	[SerializeField]
	protected Text lvText;

	[SerializeField]
	protected Text dpsText;

	[SerializeField]
	protected TMPro.TextMeshProUGUI totalModifierText;
	
	[SerializeField]
	protected SpineCustomizationSetter spineSetter;

	[SerializeField]
	protected RectTransform effectContainer;

	/// <summary>
	/// True while the previewed weapon belongs to the "long" weapon system. It is reset from the
	/// saved weapon and then overwritten by each previewed weapon.
	/// </summary>
	protected bool previewLongDistanceMode = false;

	//Track either Customize something new or just Toggle On/off
	protected bool isModifiedCustomization = false;
	
	protected void Awake(){
		Instance = this;
	}

	public SpineCustomizationSetter SpineSetter{
		get{ return spineSetter;}
	}

#region Pseudo Life cycle
	/// <summary>
	/// Subscribes only while the popup is enabled, and OnDisable removes the same handler so the
	/// event does not keep calling a disabled popup.
	/// </summary>
	protected virtual void OnEnable(){
		DataCenter.OnMainHeroDPSUpdated += OnMainHeroDPSUpdated;
	}

	void OnMainHeroDPSUpdated(double n)
	{
		UpdateInfo();
	}

	protected override void OnDisable(){
		base.OnDisable();
		DataCenter.OnMainHeroDPSUpdated -= OnMainHeroDPSUpdated;
	}

	protected override void InitPopup(){
		base.InitPopup();
		// The info is refreshed before the preview is reset, so the stats and skeleton both match
		// the saved state when the popup appears.
		UpdateInfo();
		ResetPreviewCustomizationToSelected();
	}
	
	public void ResetPreviewCustomizationToSelected(){
		// The keys of helper entry 0 serve as the category list, and each category's saved mark is
		// applied to the skeleton.
		foreach(string categoryString in DataCenter.CustomizationContentHelperDic[0].Keys){
			SpineSetter.SetAttachment(GameSave.GetSelectedCustomization(categoryString));
		}

		// Only the weapon decides the long-distance mode. If no weapon is saved the previous mode
		// stays, and if the mark is missing from CustomizationContentDic the mode also stays and
		// the miss is logged.
		string weaponMark = GameSave.GetSelectedCustomization("weapon");
		if(!string.IsNullOrEmpty(weaponMark)){
			CustomizationContentData foundData;
			if(DataCenter.CustomizationContentDic.TryGetValue(weaponMark, out foundData)){
				previewLongDistanceMode = foundData.WeaponSystem == "long";
				if(foundData.Catergory == "weapon" && foundData.WeaponSystem == "long"){
					previewLongDistanceMode = true;
				}
			}
			else{
				Debug.Log(GameSave.GetSelectedCustomization("weapon") + " not found!");
			}
		}
	}
#endregion
	
	public void SetCustomization(CustomizationContentData data, bool isLockedItem ){
		//Track either Customize something new or just Toggle On/off
		if(!isLockedItem){
			isModifiedCustomization = true;
		}

		// Each previewed weapon sets the mode from its own weapon system; other categories keep
		// the current mode.
		if(data.Catergory == "weapon"){
			previewLongDistanceMode = data.WeaponSystem == "long";
		}
		
		SpineSetter.SetAttachment(data.Mark);
		ChangeEffect();

		if(!isLockedItem)
			SFXController.Instance.CustomizationSFX(data.Catergory);
		else
			SoundManager.Instance.Play("UIButtonClick");

		// A value of "na" means no preview animation. Otherwise the animation plays once on track
		// 0 and a looping idle is queued after it, for example "attack" then "idle", or
		// "gun_attack" then "gun_idle" in long mode.
		if(data.SetAnimationInPreview != "na"){
			SkeletonAnimation skeletonAnimate = SpineSetter.Skeleton as SkeletonAnimation;
			if(skeletonAnimate != null){
				string assignedAnimation = data.SetAnimationInPreview;
				string idleAnimation = "idle";

				if(previewLongDistanceMode){
					assignedAnimation = "gun_" + assignedAnimation;
					idleAnimation = "gun_" + idleAnimation;
				}
				skeletonAnimate.state.SetAnimation(0, assignedAnimation, false);
				skeletonAnimate.state.AddAnimation(0, idleAnimation, true, 0);
			}
		}

	}
	
	public override void Close(){
		base.Close();
		ApplyCustomization();
		// Reverting after applying puts the skeleton back on the saved selection, discarding
		// anything that was only previewed.
		ResetPreviewCustomizationToSelected();
	}

	public virtual void ApplyCustomization(){
		if(isModifiedCustomization){
			isModifiedCustomization = false;
		}
	}
	
	public virtual void UpdateInfo(){
		lvText.text = DataCenter.Instance.Vellafen.Level.ToString();
		dpsText.text = DataCenter.Instance.Vellafen.Damage.ToDecimalDisplay();
	}

	public void ChangeEffect(){
		// Spawns the costume_up effect under effectContainer each time an item is previewed.
		GameObject effect = ReuseableObjectManager.Instantiate("Prefab/Effect/costume_up",effectContainer);
		effect.SetActive(true);
	}
}
