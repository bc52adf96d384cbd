/*
 * Serializable wrapper that exposes a GameObject list, an indexer and a count; nothing here sorts
 * it.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SortedList
{
    /// <summary>
    /// Serialized so the list can be filled in the Inspector.
    /// </summary>
    [SerializeField]
    private List<GameObject> sortedList;
    public List<GameObject> List
    {
        get { return sortedList; }
    }

    public GameObject this[int key]
    {
        get { return this.sortedList[key]; }
        set { this.sortedList[key] = value; }
    }

    public int Count
    {
        get
        {
            return this.sortedList.Count;
        }
    }
}
