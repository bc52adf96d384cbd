/// <summary>
/// Direction of a bingo line: a row, a column or one of the two diagonals.
/// </summary>
public enum CheckPattern
{
    Horizontal,
    Vertiacl,
    LeftShash,
    RightShash
}
