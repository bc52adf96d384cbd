/*
 * Plain record of a customization menu entry: Id, category name, icon, default flag and effect
 * description, with no behaviour.
 */
using UnityEngine;
using CalviNor;

public class CustomizationMenuData
{
    public int Id
    {
        get;
        set;
    }
    public string Catergory
    {
        get;
        set;
    }
    public string Icon
    {
        get;
        set;
    }
    public bool Default
    {
        get;
        set;
    }
    public string EffectDescription
    {
        get;
        set;
    }
}
