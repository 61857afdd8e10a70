/*
 * Tests poker mode, where dealt cards form a hand that scores its combo. Repeating a combo blocks
 * it, further combos fill an unblock bar, and ten hands end the game. The constructor starts poker
 * before each test. Hand deals cards straight to the board and waits for the hand to be scored.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PokerTests : Play
{
	/// <summary>
	/// Points for each combo number, from 0 to 7.
	/// </summary>
	static readonly int[] points = { 0, 100, 200, 350, 500, 700, 850, 1000 };
	/// <summary>
	/// hands[i] is a hand that ComboType rates as combo i; the last test checks this for all eight.
	/// </summary>
	static readonly int[][] hands = { new[] { 1, 2, 3, 4, 6 }, new[] { 1, 1, 2, 3, 4 }, new[] { 1, 1, 2, 2, 3 }, new[] { 3, 3, 3, 1, 2 },
		new[] { 7, 2, 1, 5, 4 }, new[] { 6, 6, 6, 6, 6 }, new[] { 2, 2, 2, 5, 5 }, new[] { 4, 4, 1, 4, 4 } };

	public PokerTests()
	{
		Start("Btn_Poker");
	}

	static void Hand(params int[] cards)
	{
		foreach (int card in cards)
			Board.Instance.DealCard(card);
		Do("wait 10");
	}

	[Fact]
	public void HandsFromRunsScoreTheirComboAndTenHandsEndTheGame()
	{
		while (!Board.GamePaused)
			HintedMove();
		Do("wait 10");
		// The first hand comes from hinted play, and its combo number is the position of the shown
		// combo name in CombosHashNames.
		int combo = System.Array.IndexOf(CombosHashNamesClass.CombosHashNames, GameObject.Find("ComboLabel").GetComponent<UILabel>().text);
		Assert.Equal(points[combo], ScoresManager.CurrentPoints);
		Assert.Contains("StepsLabel: 9", Show());
		int score = points[combo];
		for (int i = 0; i < 9; i++)
		{
			// Cycles through combos 1 to 7 starting after the first hand's combo. For example,
			// combo 3 deals combos 4, 5, 6, 7, 1, 2, 3, 4 and 5.
			Hand(hands[(combo + i) % 7 + 1]);
			score += points[(combo + i) % 7 + 1];
		}
		Do("wait 2");
		Assert.Equal(score, ScoresManager.CurrentPoints);
		Assert.Contains("Score_Label: Your score " + score + "\nScore_Label_Time: Steps left 0", Show());
	}

	[Fact]
	public void RepeatingAComboBlocksItAndABlockedComboSpendsTheTryThenEndsTheGame()
	{
		Hand(1, 1, 2, 3, 4);
		Hand(2, 2, 1, 3, 4);
		// A second pair in a row blocks combo 1, and only the first pair scores, so the total is
		// 200.
		Assert.Equal(new[] { 1 }, Board.blockedCombos);
		Assert.Equal(200, ScoresManager.CurrentPoints);
		string shown = Show();
		Assert.Contains("AdviceLabel: Don't make Any Pair", shown);
		Assert.True(GameObject.Find("BlockBar") != null && GameObject.Find("Skull") == null);

		Hand(1, 1, 5, 6, 7);
		// Making the blocked combo again spends the one try and scores nothing. Making it once
		// more then ends the game.
		Assert.Equal(0, Board.Instance.triesforBlockedCombos);
		Assert.True(GameObject.Find("Joker").GetComponent<MeshRenderer>().enabled && !Board.TimeOut);
		Assert.Equal(200, ScoresManager.CurrentPoints);
		Hand(3, 3, 5, 6, 7);
		Assert.True(Board.TimeOut);
		Assert.Contains("EndPanel", Show());
		Do("click EndPanel/Restart");
		Assert.Empty(Board.blockedCombos);
		Assert.True(GameObject.Find("Skull") != null && GameObject.Find("BlockBar") == null);
		Assert.Contains("StepsLabel: 10", Show());
	}

	[Fact]
	public void OtherCombosFillTheUnblockBarUntilItUnblocks()
	{
		Hand(1, 1, 2, 3, 4);
		Hand(2, 2, 1, 3, 4);
		Hand(1, 1, 2, 2, 3);
		Assert.Equal(200, ScoresManager.CurrentPoints);
		// A different combo, two pair, fills the unblock bar to half.
		Assert.Equal(0.5f, GameObject.Find("BlockBar").GetComponent<UISlider>().sliderValue, 2);
		Hand(3, 3, 3, 1, 2);
		Assert.Empty(Board.blockedCombos);
		Assert.Equal(1, Board.Instance.triesforBlockedCombos);
		Assert.True(GameObject.Find("Skull") != null && GameObject.Find("AdviceLabel") == null);
		// Four hands from 10 leave 6 steps.
		Assert.Equal("StepsLabel: 6", Show().Split('\n').First(l => l.StartsWith("StepsLabel")));
	}

	[Fact]
	public void ComboRulesNameEveryHand()
	{
		Assert.Equal(Enumerable.Range(0, 8), hands.Select(Board.ComboType));
	}
}
