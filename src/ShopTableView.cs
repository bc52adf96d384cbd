/*
 * Supplies the rows for a shop table of either effect items or IAP items. With PluginWrapper
 * bundles active, an effect shop gets two leading bundle rows, and ShopCell.GetData offsets its
 * index to match. Each row picks a bundle template, the package IAP template or the default
 * template, and reuses a matching cell or instantiates one. Gem increases refresh only the
 * progressive state, while store purchases refresh both passes.
 */
using UnityEngine;
using Tacticsoft;
using CalviNor;

public class ShopTableView : TableViewBase
{
    [SerializeField]
    protected GameTableViewCell shopIAPCell;

    [SerializeField]
    protected GameTableViewCell[] bundleCells;

    /// <summary>
    /// Static, so the sprite reference is loaded at most once and shared by every shop table and
    /// cell.
    /// </summary>
    private static SpriteReference sprites;

    [SerializeField]
    protected ShopType type = ShopType.Effect;

    public static SpriteReference Sprites
    {
        get
        {
            if (sprites == null)
            {
                // Loaded on first access from the Resources folder. If loading fails, each access
                // tries again.
                sprites = Resources.Load<SpriteReference>("ImageDic/ShopImages");
            }
            return sprites;
        }
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        ActionController.OnPremiumCurrencyIncreased += OnGemUpdated;
        ActionController.OnStorePurchased += OnStorePurchased;
    }

    protected override void OnDisable()
    {
        base.OnDisable();

        ActionController.OnPremiumCurrencyIncreased -= OnGemUpdated;
        ActionController.OnStorePurchased -= OnStorePurchased;
    }

    private void OnGemUpdated(long n)
    {
        // A gem change can only affect whether items are buyable, so only the progressive pass
        // runs.
        this.UpdateProgressiveInformations();
    }

    private void OnStorePurchased(int n)
    {
        this.UpdateInformations();
        this.UpdateProgressiveInformations();
    }

    public override int GetNumberOfRowsForTableView(TableView tableView)
    {
        Debug.Log( "Effect Size: " + DataCenter.EffectItemDic.Count );
        if( PluginWrapper.Instance.ActiveBundles ) {
            // For example, 10 effect items give 12 rows with bundles active. The IAP shop's count
            // is the same either way.
            return (type == ShopType.Effect ? DataCenter.EffectItemDic.Count + 2 : DataCenter.IAPDic.Count);
        }
        else {
            return (type == ShopType.Effect ? DataCenter.EffectItemDic.Count : DataCenter.IAPDic.Count);
        }
    }

    public override TableViewCell GetCellForRowInTableView(TableView tableView, int row)
    {
        GameTableViewCell cell;
        GameTableViewCell target;

        // active bundle
        if( PluginWrapper.Instance.ActiveBundles && type == ShopType.Effect ) {
            // bundle1
            if( row == 0 ) {
                // Rows 0 and 1 use the two bundle templates directly, so bundleCells must hold at
                // least two cells.
                target = bundleCells[ 0 ];
            }
            // bundle2
            else if( row == 1 ) {
                target = bundleCells[ 1 ];
            }
            else {
                if( shopIAPCell != null ) {
                    // This local type holds a shop item id and hides the type field. The row
                    // offset of 2 matches ShopCell.GetData.
                    int type = DataCenter.ShopItemDic[ DataCenter.EffectItemDic[ row - 2 ].Id ].Id;
                    if( ActionController.Instance.CheckIsPackageIAP( type ) ) {
                        // Package IAP items get their own template only when one is assigned;
                        // otherwise they fall back to the default template.
                        target = shopIAPCell;
                    }
                    else {
                        target = tableViewCell;
                    }
                }
                else {
                    target = tableViewCell;
                }
            }

            // Cells are pooled by reuseIdentifier, so each template needs a distinct identifier to
            // avoid mixing row types.
            cell = tableView.GetReusableCell(target.reuseIdentifier) as GameTableViewCell;
            if (cell == null)
            {
                cell = Instantiate<GameTableViewCell>(target);
            }
            cell.SetRowNumber(row);

            return cell;
        }
        else {
            if( shopIAPCell != null ) {
                int type = DataCenter.ShopItemDic[ DataCenter.EffectItemDic[ row ].Id ].Id;
                if( ActionController.Instance.CheckIsPackageIAP( type ) ) {
                    target = shopIAPCell;
                }
                else {
                    target = tableViewCell;
                }
            }
            else {
                target = tableViewCell;
            }

            cell = tableView.GetReusableCell( target.reuseIdentifier ) as GameTableViewCell;
            if( cell == null ) {
                cell = Instantiate<GameTableViewCell>( target );
            }
            cell.SetRowNumber( row );

            return cell;
        }
    }
}
