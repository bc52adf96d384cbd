/*
 * Lists passive skills for the hero held in the static SelectedHeroId, which HeroCell sets before
 * opening the detail popup. The row count depends on that id, so it must be set before Reload is
 * called. Sprites loads the passive skill sprites lazily on first use.
 */
using Tacticsoft;
using UnityEngine;

public class HeroPassiveSkillTableView : TableViewBase
{
    /// <summary>
    /// Currently selected hero's index.
    /// </summary>
    public static int SelectedHeroId
    {
        get;
        set;
    }

    private static SpriteReference sprites;
    public static SpriteReference Sprites
    {
        get
        {
            if (sprites == null)
            {
                sprites = Resources.Load<SpriteReference>("ImageDic/PassiveSkillImages");
            }
            return sprites;
        }
    }

    public override int GetNumberOfRowsForTableView(TableView tableView)
    { 
        // Commander master(hero id:0) has 10 passive skills in the detail popup
        return SelectedHeroId == 0 ? 10 : 8;
    }

    /// <summary>
    /// Reload the whole table.
    /// </summary>
    public void Reload()
    {
        this.tableViewScript.ReloadData();
    }
}
