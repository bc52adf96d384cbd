/// <summary>
/// Shapes a player can draw, parsed by name, ignoring case, from the pattern, drawing-pattern and
/// stage tables; None is no shape (an unknown name, or a drawing that matched nothing).
/// </summary>
public enum GestureShape
{
    None,
    Triangle,
    Square,
    Circle,
    Star,
    Lightning,
    Heart
}
