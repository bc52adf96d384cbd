/*
 * Keeps a square bingo card of distinct random numbers, a parallel grid of filled marks and the
 * completed rows, columns and diagonals. A caller builds the card with a constructor, may prefill
 * cells, then calls Fill for each drawn number. Fill marks the cell and checks only the lines
 * through it, adding new ones to Lines and LineHit, while UpdateBoardLine rescans the whole card.
 * Every grid is indexed [column, row], matching Point.X and Point.Y.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

public class Bingo
{
	public List<BoardLine> NewLines = new List<BoardLine>();

	/// <summary>
	/// Builds no board: every grid and list except NewLines stays null until assigned.
	/// </summary>
	public Bingo()
	{
	}

	/// <summary>
	/// Uses the numbers 1 to d*d, so with d = 5 the card holds each of 1..25 exactly once.
	/// </summary>
	public Bingo(int d)
	{
		InitBoard(d, 1, d * d);
	}

	public Bingo(int d, int min, int max)
	{
		InitBoard(d, min, max);
	}

	/// <summary>
	/// The current board.
	/// </summary>
	/// <value>The board.</value>
	public int[,] Board { get; set; }

	/// <summary>
	/// d x d board
	/// </summary>
	/// <value>The dimension.</value>
	public int Dimension { get; set; }

	/// <summary>
	/// X=0, O=1
	/// </summary>
	/// <value>The filled board.</value>
	public bool[,] FilledBoard { get; set; }

	/// <summary>
	/// d x d
	/// </summary>
	/// <value>The d squared.</value>
	public int BoardCount { get; set; }

	/// <summary>
	/// Current completed lines.
	/// </summary>
	/// <value>The lines.</value>
	public List<BoardLine> Lines { get; set; }

	/// <summary>
	/// True for each cell of a completed line; cells are set here but never cleared.
	/// </summary>
	public bool[,] LineHit { get; set; }

	protected void InitBoard(int d, int min, int max)
	{
		Board = new int[d, d];
		FilledBoard = new bool[d, d];
		Lines = new List<BoardLine>();
		LineHit = new bool[d, d];

		Dimension = d;
		BoardCount = d * d;

		// Numbers are drawn without replacement, so the range must hold at least d*d values: d = 5
		// with 1..75 picks 25 of 75, while 1..20 throws.
		var boardNumberCount = max - min + 1;
		if (boardNumberCount >= BoardCount)
		{
			List<int> range = new List<int>();
			for (int j = min; j <= max; j++)
			{
				range.Add(j);
			}

			for (int i = 0; i < BoardCount; i++)
			{
				// Cell i goes to column i % d of row i / d.
				var index = i % d;
				var ind2 = i / d;
				var r = UnityEngine.Random.Range(0, range.Count);
				Board[index, ind2] = range[r];
				range.RemoveAt(r);
			}
		}
		else
		{
			UnityEngine.Debug.Log("Invalid Setting");
			throw new System.Exception("Invalid board size");
		}
	}

	/// <summary>
	/// Replaces Lines with a full rescan; earlier LineHit marks are kept.
	/// </summary>
	public void UpdateBoardLine()
	{
		Lines = LineChecking();
		SetHitLines(Lines);
	}

	/// <summary>
	/// Swaps random pairs of values, possibly a cell with itself; FilledBoard and LineHit stay with
	/// positions, not numbers.
	/// </summary>
	public void Shuffle(int times)
	{
		for (int i = 0; i < times; i++)
		{
			Swap(ref Board[UnityEngine.Random.Range(0, Dimension), UnityEngine.Random.Range(0, Dimension)], ref Board[UnityEngine.Random.Range(0, Dimension), UnityEngine.Random.Range(0, Dimension)]);
		}
	}

	public void ShuffleWholeBoard()
	{
		for (int i = 0; i < BoardCount; i++)
		{
			var index = i % Dimension;
			var ind2 = i / Dimension;
			Swap(ref Board[index, ind2], ref Board[UnityEngine.Random.Range(0, Dimension), UnityEngine.Random.Range(0, Dimension)]);
		}
	}

	/// <summary>
	/// Puts -1 in the cell so no drawn number hits it; coordinates off the card are ignored.
	/// </summary>
	public void Prefill(int x, int y)
	{
		if (x >= 0 && x < this.Dimension && y >= 0 && y < this.Dimension)
		{
			Board[x, y] = -1;
			FilledBoard[x, y] = true;
		}
	}

	/// <summary>
	/// return true if number is on board and not filled
	/// </summary>
	/// <param name="number">Number.</param>
	public bool Fill(int number, out Point hitPoint, out List<BoardLine> line)
	{
		line = null;
		hitPoint = null;
		for (int i = 0; i < BoardCount; i++)
		{
			var index = i % Dimension;
			var ind2 = i / Dimension;

			// Card numbers don't repeat, so the first match is the only one, except -1, which
			// matches a prefilled cell and returns false.
			if (Board[index, ind2] == number)
			{
				if (IsFilled(index, ind2))
				{
					return false;
				}

				FilledBoard[index, ind2] = true;
				hitPoint = new Point(index, ind2);
				// Only lines through this cell can have just completed, since it was unfilled
				// before, so no line is added twice.
				line = LineCheckingFromPoint(index, ind2);

				if (line.Count > 0)
				{
					UnityEngine.Debug.Log(line.Count + " line(s) formed");
					Lines.AddRange(line);
					SetHitLines(line);

					UnityEngine.Debug.Log("Total lines: " + Lines.Count);
				}

				return true;
			}
		}

		return false;
	}

	public void SetHitLines(List<BoardLine> lines)
	{
		foreach (var line in lines)
		{
			SetHitLine(line);
		}
	}

	public void SetHitLine(BoardLine line)
	{
		foreach (var point in line.Line)
		{
			LineHit[point.X, point.Y] = true;
		}
	}

	/// <summary>
	/// May return -1 from a prefilled cell or a number already filled.
	/// </summary>
	public int GetRandomNumberInBoard()
	{
		return Board[UnityEngine.Random.Range(0, Dimension), UnityEngine.Random.Range(0, Dimension)];
	}

	public void PrintBoard()
	{
		string[] boardDisplay = new string[Dimension];
		for (int i = 0; i < BoardCount; i++)
		{
			var index = i % Dimension;
			var ind2 = i / Dimension;

			boardDisplay[ind2] += Board[index, ind2] + (FilledBoard[index, ind2] == true ? "O" : "X") + "\t";
		}

		for (int i = 0; i < boardDisplay.Length; i++)
		{
			UnityEngine.Debug.Log(boardDisplay[i]);
		}
	}

	/// <summary>
	/// Checks the whole board for completed lines.
	/// </summary>
	/// <returns>The completed lines.</returns>
	public List<BoardLine> LineChecking()
	{
		List<BoardLine> lines = new List<BoardLine>();

		for (int i = 0; i < Dimension; i++)
		{
			var h = GetLineFromPoint(-1, i, CheckPattern.Horizontal);
			var v = GetLineFromPoint(i, -1, CheckPattern.Vertiacl);

			if (h != null)
			{
				lines.Add(h);
			}
			if (v != null)
			{
				lines.Add(v);
			}
		}

		var l = GetLineFromPoint(-1, -1, CheckPattern.LeftShash);
		var r = GetLineFromPoint(-1, -1, CheckPattern.RightShash);

		if (l != null)
		{
			lines.Add(l);
		}
		if (r != null)
		{
			lines.Add(r);
		}

		return lines;
	}

	/// <summary>
	/// Check lines with the last hit point
	/// </summary>
	/// <param name="x">The x coordinate.</param>
	/// <param name="y">The y coordinate.</param>
	public List<BoardLine> LineCheckingFromPoint(int x, int y)
	{
		List<BoardLine> lines = new List<BoardLine>();

		// A cell is on the main diagonal when x == y and on the other when x + y == Dimension - 1;
		// with Dimension 5, (2,2) is on both.
		if (x == y)
		{
			var l = GetLineFromPoint(x, y, CheckPattern.LeftShash);

			if (l != null)
			{
				lines.Add(l);
			}
		}

		if (Dimension - 1 - x == y)
		{
			var r = GetLineFromPoint(x, y, CheckPattern.RightShash);
			if (r != null)
			{
				lines.Add(r);
			}
		}

		var h = GetLineFromPoint(x, y, CheckPattern.Horizontal);
		var v = GetLineFromPoint(x, y, CheckPattern.Vertiacl);

		if (h != null)
		{
			lines.Add(h);
		}

		if (v != null)
		{
			lines.Add(v);
		}

		return lines;
	}

	/// <summary>
	/// Walks Dimension cells along the pattern and returns null at the first unfilled one;
	/// horizontal reads only y and vertical only x, so LineChecking passes -1 for the other.
	/// </summary>
	protected BoardLine GetLineFromPoint(int x, int y, CheckPattern pattern)
	{
		BoardLine line = new BoardLine();
		Point nv = new Point();
		for (int i = 0; i < Dimension; i++)
		{
			switch (pattern)
			{
				case CheckPattern.Horizontal:
					nv = new Point(i, y);
					break;

				case CheckPattern.Vertiacl:
					nv = new Point(x, i);
					break;

				case CheckPattern.LeftShash:
					nv = new Point(i, i);
					break;

				case CheckPattern.RightShash:
					nv = new Point(Dimension - 1 - i, i);
					break;

				default:
					break;
			}

			if (IsFilled(nv))
			{
				line.Add(nv);
			}
			else
			{
				return null;
			}
		}

		return line;
	}

	#region Helpers

	public bool IsFilled(int x, int y)
	{
		return FilledBoard[x, y];
	}

	public bool IsFilled(Point p)
	{
		return IsFilled(p.X, p.Y);
	}

	#endregion

	#region Json

	public override string ToString()
	{
		return ToJson();
	}

	public string ToJson()
	{
		return JsonConvert.SerializeObject(this);
	}

	#endregion

	#region Utils

	public void Swap(ref int a, ref int b)
	{
		int temp = a;
		a = b;
		b = temp;
	}

	#endregion
}
