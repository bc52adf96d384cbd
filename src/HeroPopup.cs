/*
 * Fills a hero details popup from the popup parameters: title, name, level, DPS, description,
 * weapon button text and, for heroes other than id 0, an icon that is darkened while locked. Each
 * time the popup is shown its skill list's scroll rect is turned on, and it can optionally scroll
 * back to the top. The scroll rect is turned off again on close.
 */
using UnityEngine;
using UnityEngine.UI;
using CalviNor;

public class HeroPopup : SimplePopup {
	#region UI Element
	[SerializeField]
	protected Text title;

	[SerializeField]
	protected Text nameText;

	[SerializeField]
	protected Text lvText;

	[SerializeField]
	protected Text dpsText;

	[SerializeField]
	protected Text descriptionText;
	
	[SerializeField]
	protected Transform heroIconContainer;

	[SerializeField]
	protected GameObject[] lockobjects;

	[SerializeField]
	protected Image hideImage;

	[SerializeField]
	protected TableViewBase skillTableView;

	[SerializeField]
	protected ScrollRect skillScrollRect;

	public Text Title 
	{
		get
		{
			return title;
		}
		set
		{
			title = value;
		}
	}
	/// <summary>
	/// Starts at -1 until the Id property sets it.
	/// </summary>
	protected int id = -1; 
	public int Id
	{
		get
		{
			return id;
		}
		set
		{
			id = value;
		}
	}

	#endregion
	
	protected bool lockStatus;

	protected GameObject heroIcon;

	/// <summary>
	/// Needs "title", "name", "lv", "dps", "description", "isUnlocked", "id" and, when id is not 0,
	/// "icon" in the parameters; a missing key throws. "weaponDesc" may be left out.
	/// </summary>
	protected override void InitPopup (){
		base.InitPopup ();
		title.text = parameters["title"].ToString();
		nameText.text = parameters["name"].ToString();
		lvText.text = parameters["lv"].ToString();
		dpsText.text = parameters["dps"].ToString();
		descriptionText.text = parameters["description"].ToString();
		weaponButtonDesc.text = (string)parameters["weaponDesc"];

		bool isUnlocked = (bool) parameters["isUnlocked"];

		int heroId = (int)parameters["id"];
		// Hero id 0 keeps whatever icon the prefab holds, and the other heroes load theirs by the
		// "icon" parameter.
		if(heroId != 0)
		{
			heroIconImage.sprite = HeroesTableView.Sprites.GetSpriteByName(parameters["icon"].ToString());
			// Locked heroes are tinted to (50,50,50) at full alpha and unlocked heroes show their
			// sprite's own colors.
			heroIconImage.color = (isUnlocked) ?  new Color32(255,255,255,255) : new Color32(50,50,50,255);
		}
	}

	[SerializeField]
	private Text weaponButtonDesc;

	[SerializeField]
	protected Image heroIconImage;
	
	/// <summary>
	/// A request to scroll the skill list to the top on the next show. PopupDidShow clears it after
	/// using it, so the reset happens only once.
	/// </summary>
	protected bool resetY = false;
	public override void PopupDidShow (){
		base.PopupDidShow ();
		skillScrollRect.enabled = true;
		if(resetY){
			skillTableView.TableViewScript.scrollY = 0;
			resetY = false;
		}
	}

	public override void Close ()	{
		base.Close ();
		skillScrollRect.enabled = false;
	}
}
