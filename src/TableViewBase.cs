using UnityEngine;
using Tacticsoft;
using CalviNor;

/// <summary>
/// Base of table view.
/// </summary>
public abstract class TableViewBase : MonoBehaviour, ITableViewDataSource
{
    /// <summary>
    /// Base data source for a TableView whose cells are GameTableViewCell; cells are refreshed on
    /// enable, on language change and on forced updates.
    /// </summary>
    [SerializeField]
    protected TableView tableViewScript;

    [SerializeField]
    protected GameTableViewCell tableViewCell;

    /// <summary>
    /// Gets table view script.
    /// </summary>
    public TableView TableViewScript
    {
        get
        {
            return tableViewScript;
        }
    }

    /// <summary>
    /// Unity Custom method when this object turned on.
    /// </summary>
    protected virtual void OnEnable()
    {
        // Visible cells are refreshed before subscribing, so a panel reopened after changes shows
        // current data at once.
        UpdateInformations();
        UpdateProgressiveInformations();
        Localization.LocalizeUpdate += this.ForceUpdate;
        ActionController.OnForceUpdate += this.ForceUpdate;
    }

    /// <summary>
    /// Unity Customf method when this object turned off.
    /// </summary>
    protected virtual void OnDisable()
    {
        Localization.LocalizeUpdate -= this.ForceUpdate;
        ActionController.OnForceUpdate -= this.ForceUpdate;
    }

    /// <summary>
    /// Set this as data source of the table view
    /// </summary>
    protected virtual void Start()
    {
        tableViewScript.dataSource = this;
    }

    /// <summary>
    /// Update static information of every cell
    /// </summary>
    protected virtual void UpdateInformations()
    {
        // Every cell from GetAllCell must be a GameTableViewCell, or the cast gives null and the
        // call throws.
        foreach (TableViewCell c in tableViewScript.GetAllCell())
        {
            (c as GameTableViewCell).UpdateInformations();
        }
    }

    /// <summary>
    /// Update dynamic information of every cell
    /// </summary>
    protected virtual void UpdateProgressiveInformations()
    {
        foreach( TableViewCell c in tableViewScript.GetAllCell() ) {
            ( c as GameTableViewCell ).UpdateProgressiveInformations();
        }
    }

    /// <summary>
    /// Force update
    /// </summary>
    protected virtual void ForceUpdate()
    {
        UpdateInformations();
        UpdateProgressiveInformations();
    }

    #region Core implementation

    /// <summary>
    /// Override method for TableView
    /// </summary>
    public abstract int GetNumberOfRowsForTableView(TableView tableView);

    /// <summary>
    /// Default height is the height of the template cell
    /// </summary>
    public virtual float GetHeightForRowInTableView(TableView tableView, int row)
    {
        // All rows share the template cell's height unless a subclass overrides this.
        return ((RectTransform)tableViewCell.transform).rect.height;
    }

    /// <summary>
    /// Can be override if need more change on cell
    /// </summary>
    public virtual TableViewCell GetCellForRowInTableView(TableView tableView, int row)
    {
        // A pooled cell is reused when available; otherwise the template is cloned, and the row
        // number is set either way.
        GameTableViewCell cell = tableView.GetReusableCell(tableViewCell.reuseIdentifier) as GameTableViewCell;
        if (cell == null)
        {
            cell = Instantiate<GameTableViewCell>(tableViewCell);
        }
        cell.SetRowNumber(row);

        return cell;
    }
    #endregion
}
