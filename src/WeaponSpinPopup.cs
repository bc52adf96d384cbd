using UnityEngine;
using UnityEngine.UI;

using CalviNor;
using System.Collections.Generic;

public class WeaponSpinPopup : SpinPopup
{
	/// <summary>
	/// Weapon key
	/// </summary>
	private const string weaponKey = "weapon_";

	/// <summary>
	/// Weapon prefab
	/// </summary>
	[SerializeField] private GameObject weaponPrefab;

	/// <summary>
	/// Sprites of weapons
	/// </summary>
	private SpriteReference sprites;

	/// <summary>
	/// Data of the drawn weapons
	/// </summary>
	private List<WeaponData> weaponSpinResults = new List<WeaponData>();

	/// <summary>
	/// Set up initial animation has finished event
	/// </summary>
	public static event MethodVoid OnSetInitAnimComplete;
	#region Singleton
	/// <summary>
	/// Handlers are added on enable and removed on disable so repeated enables never subscribe
	/// twice.
	/// </summary>
	protected override void OnEnable()
	{
		base.OnEnable();

		if(sprites == null)
		{
			sprites = Resources.Load<SpriteReference>("ImageDic/WeaponImages");
		}

		WeaponSpinResultHandler.OnShowResultPopup += OnShowResultPopup;
		WeaponSpinResultHandler.OnCloseResultPopup += OnCloseResultPopup;
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		WeaponSpinResultHandler.OnShowResultPopup -= OnShowResultPopup;
		WeaponSpinResultHandler.OnCloseResultPopup -= OnCloseResultPopup;
	}
	#endregion

	/// <summary>
	/// Initiate object
	/// </summary>
	protected override void InitPopup()
	{
		base.InitPopup();

	}

	/// <summary>
	/// Sets the description text when the popup shows
	/// </summary>
	public override void PopupDidShow()
	{
		base.PopupDidShow();
		description.GetComponent<TMPro.TextMeshProUGUI>().text = Localization.Get("txt_spin_weapon");
	}

	#region Methods
	/// <summary>
	/// This is start the spinning process
	/// </summary>
	public override void StartSpin()
	{
		// isPlaying blocks a second spin until the result popup closes and OnCloseResultPopup
		// clears it.
		if (!isPlaying)
		{
			isPlaying = true;
			SoundManager.Instance.Play("ArtifactDraw");

			// Draw the weapons
			weaponSpinResults = WeaponListHandler.Instance.DrawWeapon();

			// Reset and play the timer
			spinResultTimer.Reset();
			// Both timers are reset before starting so a previous spin's elapsed time is
			// discarded; their callbacks show lighting and the result.
			spinResultTimer.StartTimer();

			lightingTimer.Reset();
			lightingTimer.StartTimer();

			backButton.SetActive(false);
			description.SetActive(false);
		}
	}

	/// <summary>
	/// Show the lighting effect
	/// </summary>
	/// <param name="timerId"> Timer Identification</param>
	protected override void ShowLighting(int timerId)
	{
		WeaponSpinResultHandler.Instance.ShowLighting();
	}

	/// <summary>
	/// This method will show the result after spinning effect finished
	/// </summary>
	/// <param name="timerId">Timer identification</param>
	protected override void ShowResult(int timerId)
	{
		// Shows the weapons drawn in StartSpin, so the draw must happen before this timer fires.
		WeaponSpinResultHandler.Instance.ShowResult(weaponSpinResults);
	}

	/// <summary>
	/// Handle OnShowResultPopup event
	/// </summary>
	public void OnShowResultPopup()
	{
		// The null check avoids calling the event when nothing has subscribed.
		if (OnSetInitAnimComplete != null)
		{
			OnSetInitAnimComplete();
		}
	}

	/// <summary>
	/// Handle OnCloseResultPopup event
	/// </summary>
	public void OnCloseResultPopup()
	{
		// Re-enables the description and allows a new spin; the back button is not restored here.
		description.SetActive(true);
		isPlaying = false;
	}
	#endregion
}
