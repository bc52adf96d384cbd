/*
 * Lists the main hero cell in row 0, followed by one row per active skill from DataCenter. Row 0
 * uses its own prefab and reuse identifier; every other row uses the base tableViewCell prefab.
 * While the view is enabled, each currency gain calls UpdateProgressiveInformations so the cells
 * can re-check which upgrades are affordable.
 */
using Tacticsoft;
using UnityEngine;


public class MainHeroTableView : TableViewBase
{
	public const int CustomCellCount = 1;

	#region Variables
	[SerializeField]
	protected GameTableViewCell mainHeroCell;

	[SerializeField]
	protected GameTableViewCell customizationCell;
	#endregion Variables

	#region Properties
	static SpriteReference sprites;
	/// <summary>
	/// Loaded from Resources on first access and cached statically for all instances.
	/// </summary>
	public static SpriteReference Sprites
	{
		get
		{
			if(sprites == null)
			{
				sprites = Resources.Load<SpriteReference>("ImageDic/ActiveSkillMenuIcon");
			}
			return sprites;
		}
	}
	#endregion Properties

	protected override void OnEnable()
	{
		base.OnEnable();
		ActionController.OnMainCurrencyIncreased += OnMainCurrencyIncreased;
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		ActionController.OnMainCurrencyIncreased -= OnMainCurrencyIncreased;
	}

	void OnMainCurrencyIncreased(double n)
	{
		UpdateProgressiveInformations();
	}

	#region Interface Methods
	public override int GetNumberOfRowsForTableView(TableView tableView)
	{
		// The custom cell adds one row on top of the skills; for example, 4 active skills give 5
		// rows.
		return DataCenter.Instance.ActiveSkillList.Count+CustomCellCount;
	}

	public override TableViewCell GetCellForRowInTableView(TableView tableView, int row)
	{
		GameTableViewCell cell;
		switch(row)
		{
		case 0:
			// Main hero cells are pooled under the main hero prefab's reuse identifier, so a
			// recycled skill cell is not returned here unless both prefabs share an identifier.
			cell = tableView.GetReusableCell(mainHeroCell.reuseIdentifier) as GameTableViewCell;
			if(cell==null)
			{
				cell = Instantiate(mainHeroCell) as GameTableViewCell;
			}
			break;
		default:
			cell = tableView.GetReusableCell(tableViewCell.reuseIdentifier) as GameTableViewCell;
			if(cell==null)
			{
				cell = Instantiate(tableViewCell) as GameTableViewCell;
			}
			break;
		}
		cell.SetRowNumber(row);
		return cell;
	}
	#endregion
}
