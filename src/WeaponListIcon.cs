using UnityEngine;
using CalviNor;
using TMPro;

public class WeaponListIcon : WeaponIcon
{
	[SerializeField]
	private TextMeshProUGUI weaponLevel;

	/// <summary>
	/// Shows the weapon detail.
	/// </summary>
	public void ShowWeaponDetail()
	{
		// The shared handler instance has to exist in the scene before the icon is tapped.
		WeaponListHandler.Instance.ShowWeaponDetail(Id);
		Singleton<SoundManager>.Instance.Play ("UIButtonClick");
	}

	public void SetWeaponFrame()
	{
		SetFrame();
	}

	/// <summary>
	/// Sets the level text.
	/// </summary>
	public void SetLevelText()
	{
		weaponLevel.text = "Lv" + GameSave.GetWeaponLevel (Id).ToString ();
	}
}
