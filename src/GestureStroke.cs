/// <summary>
/// Direction of one stroke between two sample points, numbered 0 to 7 counterclockwise from
/// Right, so (v + 4) % 8 is the opposite direction (GestureDetector.Reverse); the pattern tables
/// hold these numbers.
/// </summary>
public enum GestureStroke
{
    Right = 0,
    RightUp = 1,
    Up = 2,
    LeftUp = 3,
    Left = 4,
    LeftDown = 5,
    Down = 6,
    RightDown = 7
}
