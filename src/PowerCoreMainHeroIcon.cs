/*
 * Drives a hero icon's scan display. A static Instance set in Awake gives other code a handle to
 * it. ShowCountdown and ShowScanNow each give a midnight target time and a localized scan-now
 * string to the countdown text and start it, and the other methods switch single images and texts
 * on or off.
 */
using UnityEngine;
using UnityEngine.UI;

using CalviNor;


public class PowerCoreMainHeroIcon : MonoBehaviour
{
	/// <summary>
	/// instance of PowerCoreMainHeroIcon
	/// </summary>
	public static PowerCoreMainHeroIcon Instance;

	[SerializeField] private Image lockImage;
	[SerializeField] private Image scanBackground;
	[SerializeField] private Text scanNowText;
	[SerializeField] private Button masterButton;

	[SerializeField] private CountDownUIText uitext;
	private System.DateTime tmr;

	#region MonoBehaviour Callbacks

	private void Awake()
	{
		Instance = this;
	}

	#endregion

	public Button MasterButton
	{
		get { return this.masterButton; }
	}

	public void ShowCountdown()
	{
		// Today's date with its time part dropped, plus one day, is the coming midnight, so the
		// countdown runs until the local date changes.
		tmr = new System.DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day).AddDays(1);
		uitext.SetCountDown(tmr, null, Localization.Get("txt_powercore_scan_now"));
		uitext.Play();
	}

	public void ShowScanNow()
	{
		// AddDays(0) keeps midnight at the start of today, a time already past, so the countdown
		// target is behind the current time; what the text shows then is up to CountDownUIText.
		tmr = new System.DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day).AddDays(0);
		uitext.SetCountDown(tmr, null, Localization.Get("txt_powercore_scan_now"));
		uitext.Play();
	}

	public void EnableScanNow()
	{
		scanBackground.enabled = true;
		scanNowText.enabled = true;
	}

	public void DisableLockImage()
	{
		this.lockImage.enabled = false;
	}
}
