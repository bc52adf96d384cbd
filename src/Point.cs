/// <summary> Represent A Point
/// 
/// </summary>
public class Point
{
	public Point()
	{
		X = 0;
		Y = 0;
	}

	public Point(int x, int y)
	{
		X = x;
		Y = y;
	}

	//x Column
	public int X { get; set; }

	//y Row
	public int Y { get; set; }

	/// <summary>
	/// True for the eight surrounding cells, diagonals included: (2,2) and (3,3) give dx = 1, dy =
	/// 1; the same point gives false.
	/// </summary>
	public bool IsNeighbor(Point p)
	{
		int dx = UnityEngine.Mathf.Abs(p.X - X);
		int dy = UnityEngine.Mathf.Abs(p.Y - Y);
		return (dx == 1 && dy <= 1) || (dy == 1 && dx <= 1);
	}

	public override string ToString()
	{
		return string.Format("[Point: X={0}, Y={1}]", X, Y);
	}
}
