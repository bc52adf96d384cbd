/*
 * An ordered list of board points that together form one completed line.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json;

public class BoardLine
{
	public List<Point> Line;

	public BoardLine()
	{
		Line = new List<Point>();
	}

	public void Add(Point p)
	{
		Line.Add(p);
	}

	public void Add(int x, int y)
	{
		Line.Add(new Point(x, y));
	}

}
