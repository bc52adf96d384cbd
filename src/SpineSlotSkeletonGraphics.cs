/// <summary>
/// Attribute placed on slot-name fields that stores a startsWith filter and the name of the field
/// supplying the skeleton, as SlotFollowerSkeletonGraphic uses it.
/// </summary>
public class SpineSlotSkeletonGraphics : SpineAttributeBase
{
	public SpineSlotSkeletonGraphics(string startsWith = "", string dataField = "")
	{
		this.startsWith = startsWith;
		this.dataField = dataField;
	}
}
