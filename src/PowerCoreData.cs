/*
 * Holds a power core's id, owning hero id, store SKU, name, icon and powerup name.
 */
using UnityEngine;

public class PowerCoreData
{
    public int Id { get; set; }

    public int HeroId { get; set; }
    public string SKU{ get; set; }
    
    public string Name { get; set; }

    public string Icon { get; set; }

    public string PowerupName { get; set; }
}
