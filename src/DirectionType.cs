/// <summary>
/// Axis of FloatingAnimator's sideways wobble.
/// </summary>
public enum DirectionType
{
    Horizontal,
    Vertical
}
