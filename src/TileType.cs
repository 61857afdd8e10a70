/// <summary>
/// What a board tile shows: a plain tile, or one an alchemy quest has turned black.
/// </summary>
public enum TileType
{
	TodoNormal,
	Black
}
