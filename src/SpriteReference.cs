/*
 * Holds a serialized sprite list and finds sprites by name through a name-to-index map built on
 * the first lookup. AddSprite, SortList and ClearEmptyArrayEntry change the list but not the map.
 * After them a caller must call GenerateSpriteDictionary for lookups to return the right sprites.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

public class SpriteReference : MonoBehaviour
{
    [SerializeField]
    protected List<Sprite> spriteList = new List<Sprite>();
    protected Dictionary<string, int> spriteDictionary;
    public List<Sprite> SpriteList { get { return spriteList; } }
    private Dictionary<string, int> SpriteDictionary
    {
        get
        {
            if (spriteDictionary == null)
            {
                GenerateSpriteDictionary();
            }
            return spriteDictionary;
        }
    }
    public Sprite GetSpriteByName(string name)
    {
        if (SpriteDictionary.ContainsKey(name))
        { 
            return spriteList[spriteDictionary[name]];
        }
        return null;
    }

    public void GenerateSpriteDictionary()
    {
        if (spriteList != null)
        {
            spriteDictionary = new Dictionary<string, int>();
            for (int i = 0; i < spriteList.Count; ++i)
            {
                if (spriteList[i] != null)
                {
                    // With duplicate names, the later index wins: sprites named "a" at 0 and 3 map
                    // "a" to 3.
                    spriteDictionary[spriteList[i].name] = i;
                }
                else
                {
                    // A null entry is skipped, but its index still counts, so later indices stay
                    // aligned with spriteList.
                    Debug.Log(string.Format("{0} SpriteDictionary have null reference", gameObject.name));
                }
            }
        }
    }

    public void AddSprite(Sprite s)
    {
        spriteList.Add(s);
    }

    public void SortList()
    {
        spriteList.Sort((x, y) =>
        {
            // Plain string comparison, so "icon10" sorts before "icon2".
            return string.Compare(x.name, y.name);
        });
    }
    public void ClearEmptyArrayEntry(bool sort = false)
    {
        if (spriteList != null)
        {
            List<Sprite> validList = new List<Sprite>();
            for (int i = 0; i < spriteList.Count; ++i)
            {
                // Drops null entries and repeated references, keeping the first occurrence in the
                // original order.
                if (spriteList[i] != null && !validList.Contains(spriteList[i]))
                {
                    validList.Add(spriteList[i]);
                }
            }
            if(sort)
            {
                AlphanumComparatorFast c = new AlphanumComparatorFast();
                validList.Sort((a, b) => { return c.Compare(a.name, b.name); });
            }

            // Replaces the list object, so a list obtained earlier through SpriteList no longer
            // reflects this component.
            spriteList = validList;
        }
    }
}
