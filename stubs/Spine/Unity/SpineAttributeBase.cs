// Stand-in for Spine.Unity's SpineAttributeBase (global, as the game's attributes derive from it without importing
// Spine.Unity): an inspector attribute naming a bone or slot picker's filter and data field.
using UnityEngine;

public abstract class SpineAttributeBase : PropertyAttribute
{
    public string dataField = "";
    public string startsWith = "";
}
