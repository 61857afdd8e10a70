/// <summary>
/// The score of the game being played.
/// </summary>
public static class ScoresManager
{
	public static int CurrentPoints;

	public static void ZeroCurrentScore()
	{
		CurrentPoints = 0;
	}

	public static void AddPoints(int points)
	{
		CurrentPoints += points;
	}
}
