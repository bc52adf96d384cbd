/*
 * Describes a passive skill type and maps its text-named affected property onto the GameProperty
 * enum.
 */
using UnityEngine;

public class PassiveSkillTypeData {

	public int TypeId { get; set; }

    public string Description { get; set; }

    public string Icon { get; set; }

    public string PopupIcon { get; set; }

    /// <summary>
    /// Write-only, and the name is matched case-insensitively. An unknown or null name is caught,
    /// logged and mapped to GameProperty.RealTime, since ArgumentNullException derives from
    /// ArgumentException.
    /// </summary>
    public string AffectedType {

        set {
            try
            {
                AffectedProperty = (GameProperty)System.Enum.Parse(typeof(GameProperty), value, true);
            }
            catch (System.ArgumentException)
            {
                
                Debug.Log(value + "is not member of GameProperty");
                AffectedProperty = GameProperty.RealTime;
            }
        }
    }

    public GameProperty AffectedProperty { get; private set; }
}
