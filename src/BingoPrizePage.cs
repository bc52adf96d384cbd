/*
 * Lists one BingoPrizeCell per entry in DataCenter.BingoPrizesDataDic; the cells are created once,
 * in Start. Each enable calls OnLocalize on the cells, but the first enable runs before Start,
 * while the list is still empty.
 */
using System.Collections.Generic;
using CalviNor;
using UnityEngine;

public class BingoPrizePage : MonoBehaviour
{
    [SerializeField]
    protected Transform content;

    List<BingoPrizeCell> cellList = new List<BingoPrizeCell>();


    private void OnEnable()
    {
        foreach (var item in cellList)
        {
            item.OnLocalize();
        }
    }

    private void Start()
    {
        foreach (var item in DataCenter.BingoPrizesDataDic.Values)
        {
            GameObject co = ReuseableObjectManager.Instantiate("Prefab/BingoPrizeCell", content);
            BingoPrizeCell cell = co.GetComponent<BingoPrizeCell>();
            cell.SetData(item);
            cellList.Add(cell);
        }
    }
}
