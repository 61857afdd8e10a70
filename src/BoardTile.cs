using UnityEngine;

class BoardTile 
{
	public GameObject Tile;

	internal TileType Type = TileType.TodoNormal;

	public BoardTile (GameObject tile, TileType type)
	{
		this.Tile = tile;
		this.Type = type;
	}
}
