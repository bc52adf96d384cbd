/*
 * Shows a fixed list of twenty hero rows and keeps them in step with game events. While the view
 * is enabled it listens to ActionController hero and currency events and to the
 * "GestureEffectUpdate" message, and OnDisable removes the same handlers. Hero purchases and
 * gesture messages call UpdateInformations, currency gains call only
 * UpdateProgressiveInformations, and hero death or revival calls both. Cells are taken from the
 * table's reuse pool, or made from the tableViewCell prefab when the pool is empty, and then given
 * their row number.
 */
using Tacticsoft;
using UnityEngine;


public class HeroesTableView : TableViewBase
{
	public const int CustomCellCount = 0;

	#region Variables
	[SerializeField]
	protected GameTableViewCell weaponCell;
	#endregion Variables

	#region Properties
	static SpriteReference sprites;
	/// <summary>
	/// Loaded from Resources on first access and cached in a static field that every instance
	/// shares; if the load returns null, the next access tries again.
	/// </summary>
	public static SpriteReference Sprites
	{
		get
		{
			if (sprites == null)
			{
				sprites = Resources.Load<SpriteReference>("ImageDic/HeroTableView");
			}
			return sprites;
		}
	}
	#endregion Properties

	protected override void OnEnable()
	{
		base.OnEnable();
		ActionController.OnHeroPurchased += OnHeroPurchased;
		ActionController.OnMainCurrencyIncreased += OnMainCurrencyIncreased;
		ActionController.OnHeroDead += OnHeroLifeChanged;
		ActionController.OnHeroRevived += OnHeroLifeChanged;
		EventManager.StartListening("GestureEffectUpdate", GestureEffectUpdate);
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		ActionController.OnHeroPurchased -= OnHeroPurchased;
		ActionController.OnMainCurrencyIncreased -= OnMainCurrencyIncreased;
		ActionController.OnHeroDead -= OnHeroLifeChanged;
		ActionController.OnHeroRevived -= OnHeroLifeChanged;
		EventManager.StopListening("GestureEffectUpdate", GestureEffectUpdate);
	}

	protected virtual void GestureEffectUpdate(object message)
	{
		// The message is cast to string, so a message of any other type throws here before the
		// refresh runs.
		Debug.Log((string)message);
		UpdateInformations();
	}

	protected void OnHeroLifeChanged(int n)
	{
		UpdateInformations();
		UpdateProgressiveInformations();
	}

	protected void OnMainCurrencyIncreased(double n)
	{
		UpdateProgressiveInformations();
	}

	protected void OnHeroPurchased(int n)
	{
		UpdateInformations();
	}

	#region Interface Methods

	public override int GetNumberOfRowsForTableView(TableView tableView)
	{
		// The row count is fixed and does not depend on any data.
		return 20;
	}

	public override TableViewCell GetCellForRowInTableView(TableView tableView, int row)
	{
		var cell = tableView.GetReusableCell(tableViewCell.reuseIdentifier) as GameTableViewCell;
		if(cell==null)
		{
			cell = Instantiate(tableViewCell) as GameTableViewCell;
		}
		cell.SetRowNumber(row);
		return cell;
	}
	#endregion
}
