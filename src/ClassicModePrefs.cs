/// <summary>
/// The classic level being played, from 1.
/// </summary>
public static class ClassicModePrefs
{
	public static int level = 1;
}
