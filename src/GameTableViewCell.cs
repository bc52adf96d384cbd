/*
 * Base for game table cells. When the table assigns a row, SetRowNumber stores it and then runs
 * UpdateInformations followed by UpdateProgressiveInformations. Because of that order, subclasses
 * can load row data in the first method and use it in the second.
 */
using Tacticsoft;

/// <summary>
/// Base class for table view cells that display more general information
/// </summary>
public abstract class GameTableViewCell : TableViewCell
{
    /// <summary>
    /// The row number the cell is representing
    /// </summary>
    public int RowNumber { get; protected set; }

    public override void SetRowNumber(int rowNumber)
    {
        this.RowNumber = rowNumber;
        this.UpdateInformations();
        this.UpdateProgressiveInformations();
    }

    /// <summary>
    /// Update information that are independent of the player action. Usually text information, like Hero's name and Artifact/Pet's description.
    /// </summary>
    public abstract void UpdateProgressiveInformations();

    /// <summary>
    /// Update information that may have changed by a player action. Usually a nubmer stat, like Hero's DPS and Arfifact's effects.
    /// </summary>
    public abstract void UpdateInformations();
}
