/*
 * Gives each cell its position in cellList as its day index, so the inspector order decides which
 * day each cell shows.
 */
using System.Collections.Generic;
using UnityEngine;

public class DailyRewardCellGroup : MonoBehaviour
{
    [SerializeField]
    private List<DailyRewardCell> cellList;

    /// <summary>
    /// Update all cells.
    /// </summary>
    public void UpdateCells()
    {
        for (int i = 0; i < cellList.Count; ++i)
        {
            cellList[i].SetIndex(i);
        }
    }
}
