/// <summary>
/// Poker combo names by combo type.
/// </summary>
public static class CombosHashNamesClass
{
	public static readonly string[] CombosHashNames =
	{
		"No Combo", "Any Pair", "Two Pairs", "Three of a Kind", "Straight", "Flush", "Full House", "Four of a Kind"
	};
}
