/// <summary>
/// How FloatingAnimator times a move: a set duration, or distance over speed.
/// </summary>
public enum MovingCountType
{
    Duration,
    Speed
}
