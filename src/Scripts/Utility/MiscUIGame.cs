/*
 * Grid helpers: TilePoint is an x, y coordinate, Data gives the 7 by 7 board size and the tile
 * kinds, and Cell holds one tile kind.
 */
using UnityEngine;

public struct TilePoint
{
	public int x;
	public int y;
	
	public TilePoint(int px, int py) {
		x = px;
		y = py;
	}

	public override string ToString ()
	{
		return "(" + x + ", " + y + ")";
	}
}

public class Data
{
	public const int tileWidth = 7;
	public const int tileHeight = 7;
	
	public enum TileTypes
	{
		Empty,
		Red,
		Violet,
		Green,
		Blue,
		Purple,
		Gold,
		/// <summary>
		/// Length counts the kinds above it and is not a real tile.
		/// </summary>
		Length
	}
}

public class Cell
{
	public Data.TileTypes cellType = Data.TileTypes.Empty;

	public Cell()
	{

	}

	public bool IsEmpty
	{
		get
		{
			return cellType == Data.TileTypes.Empty;
		}
	}

	/// <summary>
	/// Random.Range with ints excludes the maximum, so the result is 1 to total and never Empty;
	/// for example, total 6 gives Red through Gold.
	/// </summary>
	public void SetRandomTile(int total)
	{
		cellType = (Data.TileTypes)(Random.Range(0, total) + 1);
	}
}
