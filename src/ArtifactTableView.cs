/*
 * Lists owned artifacts, one row per entry in ArtifactsList. The table reloads fully on a purchase
 * or sale because the row count changes, and refreshes its cells in place on upgrades and relic
 * changes. It also tracks a time-limited free upgrade in the static IsFreeUpgrade, which is
 * rechecked on enable and on every server time update. Sprites loads the artifact sprite reference
 * lazily on first use and shares it across instances.
 */
using UnityEngine;
using CalviNor;
using Tacticsoft;

public class ArtifactTableView : TableViewBase
{
    public static bool IsFreeUpgrade;
    private static SpriteReference sprites = null;
    public static SpriteReference Sprites
    {
        get
        {
            if (sprites == null)
            {
                sprites = Resources.Load<SpriteReference>("ImageDic/ArtifactImages");
            }
            return sprites;
        }
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        VerifyFreeUpgrade(InGameTimer.ServerTime);
        ActionController.OnArtifactPurchased += OnArtifactPurchased;
        ActionController.OnArtifactUpgraded += OnArtifactUpgraded;
        ActionController.OnRelicsIncreased += OnRelicsIncreased;
        ActionController.OnArtifactSold += OnArtifactSold;
        InGameTimer.OnServerTimeUpdated += VerifyFreeUpgrade;
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        ActionController.OnArtifactPurchased -= OnArtifactPurchased;
        ActionController.OnArtifactUpgraded -= OnArtifactUpgraded;
        ActionController.OnRelicsIncreased -= OnRelicsIncreased;
        ActionController.OnArtifactSold -= OnArtifactSold;
        InGameTimer.OnServerTimeUpdated -= VerifyFreeUpgrade;
    }

    public override int GetNumberOfRowsForTableView(TableView tableView)
    {
        return DataCenter.Instance.ArtifactsList.Count;
    }

    private void OnRelicsIncreased(long n)
    {
        UpdateProgressiveInformations();
    }

    protected void OnArtifactPurchased(int id)
    {
        tableViewScript.ReloadData();
    }

    private void OnArtifactUpgraded(int n)
    {
        UpdateInformations();
        UpdateProgressiveInformations();
    }

    protected void OnArtifactSold(int id)
    {
        tableViewScript.ReloadData();
    }

    /// <summary>
    /// A value of -1 in either time means it is unknown or unset, and in that case IsFreeUpgrade
    /// keeps its previous value.
    /// </summary>
    private void VerifyFreeUpgrade(int serverTime)
    {
        int freeUpgradeTime = GameSave.FreeUpgradeTime;
        if(serverTime != -1 && freeUpgradeTime != -1)
        {
            int time = (serverTime - freeUpgradeTime);
            // The window is inclusive at both ends. With a saved time of 1000, a server time of
            // 1300 and a duration of 600, the elapsed 300 grants the upgrade; a server time of
            // 1700 gives 700 and expires it. A negative elapsed time also expires it.
            if(time <= GameSetting.FreeUpgradeDuration && time >= 0)
            {
                IsFreeUpgrade = true;
            }
            else
            {
                // Clearing the saved time to -1 ends the offer, so later checks skip the window
                // test.
                GameSave.FreeUpgradeTime = -1;
                IsFreeUpgrade = false;
            }
        }
        // Cells are refreshed on every call, whatever the outcome, so they can redraw against the
        // current flag.
        UpdateProgressiveInformations();
    }
}
