using CalviNor;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Weapon detail popup.
/// </summary>
public class WeaponDetailPopup : SimplePopup
{
	/// <summary>
	/// Weapon level text
	/// </summary>
	[SerializeField] private Text weaponLevel;

	/// <summary>
	/// Damage Modifier text
	/// </summary>
	[SerializeField] private Text damageModifier;

	/// <summary>
	/// Main Hero name
	/// </summary>
	[SerializeField] private Text heroName;

	/// <summary>
	/// Weapon icon image
	/// </summary>
	[SerializeField] private Image weaponIcon;

	/// <summary>
	/// Hero icon image
	/// </summary>
	[SerializeField] private Image heroIcon;

	/// <summary>
	/// Weapon frame image
	/// </summary>
	[SerializeField] private Image weaponFrame;

	/// <summary>
	/// Heroframe image
	/// </summary>
	[SerializeField] private Image heroFrame;

	/// <summary>
	/// Weapon sprites
	/// </summary>
	public static SpriteReference weaponSprites;

	/// <summary>
	/// Hero sprites
	/// </summary>
	public static SpriteReference heroSprites;

	/// <summary>
	/// icon ID
	/// </summary>
	private int iconId = -1;

	/// <summary>
	/// Unique ID
	/// </summary>
	private int id = -1;

	/// <summary>
	/// Weapon key
	/// </summary>
	private string weaponKey = "weapon_";

	/// <summary>
	/// Hero icon key
	/// </summary>
	private string heroKey = "icon_hero_";

	#region Singleton

	/// <summary>
	/// Initiates Weapon Sprites
	/// </summary>
	private void OnEnable()
	{
		// Sprite tables are static, so they are loaded once and shared by every instance of this
		// popup.
		if(weaponSprites == null)
		{
			weaponSprites = Resources.Load<SpriteReference>("ImageDic/WeaponImages");
		}

		if(heroSprites == null)
		{
			heroSprites = Resources.Load<SpriteReference>("ImageDic/HeroTableView");
		}
	}
	#endregion

	/// <summary>
	/// Initiate Popup components
	/// </summary>
	protected override void InitPopup()
	{
		base.InitPopup();

		// Every key read here must be present in the parameters, or the lookup fails; iconId and
		// id must be boxed ints for the casts.
		weaponLevel.text = parameters["weaponLevel"].ToString();
		damageModifier.text = parameters["damageModifier"].ToString();
		heroName.text = parameters["heroName"].ToString();
		iconId = (int)parameters["iconId"];
		id = (int)parameters["id"];

		// Sprite names are built from a prefix and the icon id, e.g. iconId 3 gives "weapon_3" and
		// "icon_hero_3".
		weaponIcon.sprite = weaponSprites.GetSpriteByName(weaponKey + iconId);
		heroIcon.sprite = heroSprites.GetSpriteByName(heroKey + iconId);

		// Reference for image frame
		SetFrame(weaponSprites, weaponFrame, "Weapon");
		SetFrame(heroSprites, heroFrame, "Hero");
	}

	/// <summary>
	/// Close the popup
	/// </summary>
	public override void Close()
	{
		base.Close();
	}

	/// <summary>
	/// This method set the frame level based on game settings
	/// </summary>
	/// <param name="imageDic">Image dictionary.</param>
	/// <param name="frameImage">Frame image.</param>
	/// <param name="type">Type.</param>
	protected void SetFrame(SpriteReference imageDic, Image frameImage, string type)
	{
		switch(type)
		{
		case "Weapon":
			{
				// Walks evolve thresholds from highest to lowest so the first match is the highest
				// tier reached.
				for (int i = GameSetting.EvolveLevel.Length - 1; i >= 0; i--)
				{
					if (GameSave.GetWeaponLevel(id) >= GameSetting.EvolveLevel[i])
					{
						// At tier 0 the loop does not break, so it only applies when no higher
						// tier matched; the plain frame comes from a fresh load of the weapon
						// table.
						if (i == 0)
						{
							frameImage.sprite = Resources.Load<SpriteReference>("ImageDic/WeaponImages").GetSpriteByName("weapon_frame");
						}
						else
						{
							frameImage.sprite = imageDic.GetSpriteByName(GameSetting.EvolveLevelFrame[i]);
							break;
						}
					}
				}
			}
			break;
		case "Hero":
			{
				for (int i = GameSetting.EvolveLevel.Length - 1; i >= 0; i--)
				{
					// The hero frame uses the evolve count, not the weapon level, against the same
					// thresholds.
					if (GameSave.GetHeroEvolveCount(id) >= GameSetting.EvolveLevel[i])
					{
						frameImage.sprite = imageDic.GetSpriteByName(GameSetting.EvolveLevelFrame[i]);
						break;
					}
				}
			}
			break;
		}

		// Resizes the image to the chosen frame sprite, since frames of different tiers may differ
		// in size.
		frameImage.SetNativeSize();
	}
}
