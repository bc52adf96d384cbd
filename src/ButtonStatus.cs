/// <summary>
/// Look of a button or image set through StatusSetter.
/// </summary>
public enum ButtonStatus
{
    Normal,
    Active,
    Deactive
}
