/// <summary>
/// The value ScoreTable keeps under each key.
/// </summary>
[System.Serializable]
public class gameState
{
}
