/*
 * Plays whole games through menu clicks and hinted drags, and checks what the shown scene reports:
 * panels, labels, the board rows and saved preferences. Each test starts from the Play base, which
 * empties preferences, seeds Random with 7 and builds the scene again. Board8 cuts the board rows
 * out of the shown text, and the tests compare them before and after moves. Levels above the first
 * are unlocked by saving their number in PlayerPrefs before the menu opens.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BoardTests : Play
{
	/// <summary>
	/// Skips every shown line up to the one starting with "board" and drops that line too, so the
	/// result is only the rows below it, or an empty string when no board is shown.
	/// </summary>
	static string Board8() { return string.Join("\n", Show().Split('\n').SkipWhile(l => !l.StartsWith("board")).Skip(1)); }

	[Fact]
	public void LevelButtonsStartClassicAndQuestWithTheirTutorials()
	{
		Do("click Play", "click Btn_Classic", "click 1");
		string shown = Show();
		Assert.Contains("panels: Game, Tutorial_Classic", shown);
		Assert.Contains("ScoreLabel: 200\nStepsLabel: 11", shown);
		Assert.Equal(8, Board8().Split('\n').Length);
		Do("click ButtonBack");
		Assert.False(Board.GamePaused);
		Assert.DoesNotContain("Tutorial", Show());

		Do("click ButtonMenu", "click Yes", "click Back", "click Btn_Quest", "click 1");
		shown = Show();
		Assert.Contains("Tutorial_Quest", shown);
		Assert.Contains("TaskLabel: Collect listed   pieces", shown);
		// Level 1 of quest lists exactly two collection counters, and each one must read "x 8".
		Assert.Equal(2, shown.Split('\n').Count(l => l == "Count: x 8"));
	}

	[Fact]
	public void HintedDragPlaysAMoveAndOthersChangeNothing()
	{
		Start("Btn_Classic", 1);
		string before = Board8();
		// The drag goes between two cells two columns apart, and the board must stay as it was.
		Do("drag 0 0 2 0", "wait 0.1");
		Assert.Equal(before, Board8());
		string[][] rows = before.Split('\n').Select(l => l.Split(' ')).ToArray();
		// Finds the first cell, read row by row, whose piece matches its right neighbour. For
		// example, i = 9 gives shown row 1 and compares columns 2 and 3.
		int same = Enumerable.Range(0, 56).First(i => rows[i / 7][i % 7] == rows[i / 7][i % 7 + 1]);
		// Shown rows run from top to bottom, so shown row r is board y = 7 - r. The i = 9 example
		// drags from 2 6 to 3 6, which swaps two equal pieces.
		Do("drag " + same % 7 + " " + (7 - same / 7) + " " + (same % 7 + 1) + " " + (7 - same / 7), "wait 0.1");
		Assert.Equal(before, Board8());
		Assert.Contains("StepsLabel: 11", Show());

		Do("click ButtonHint");
		// A hint marks exactly two cells, each with a trailing '*'.
		Assert.Equal(2, Board8().Count(c => c == '*'));
		HintedMove();
		Assert.NotEqual(before, Board8());
		Assert.DoesNotContain("*", Board8());
		Assert.Contains("StepsLabel: 10", Show());
		Do("wait 2");
		// After the move settles, the goal drops by 10 for each destroyed piece. For example, 6
		// pieces leave 200 - 60 = 140.
		Assert.Equal(200 - Board.totalDestroyedPieces * 10, Board.Instance.pointsToComplete);
	}

	[Fact]
	public void ManyPiecesInOneMoveShowTheBonusMessage()
	{
		Start("Btn_Blitz");
		// Plays at most 100 hinted moves and stops at the first one that brings up the "WOW"
		// message.
		for (int i = 0; i < 100 && !Show().Contains("WOW"); i++)
			HintedMove();
		Assert.Contains("MessageLabel: WOW! you cleared " + Board.totalDestroyedPieces + " pieces", Show());
		Assert.True(Board.totalDestroyedPieces > 5);
	}

	[Fact]
	public void PauseHidesTheBoardAndTheConfirmPanelLeavesOrResumes()
	{
		Start("Btn_Classic", 1);
		Do("click ButtonPause", "wait 0.1");
		Assert.Contains("panels: Game, PausePanel", Show());
		// While paused the board shows "--" cells, and a time scale of 0 holds every
		// WaitForSeconds.
		Assert.Contains("-- --", Board8());
		Assert.Equal(0f, Time.timeScale);
		Do("click Resume", "wait 0.1");
		Assert.DoesNotContain("--", Board8());
		Assert.Equal(1.5f, Time.timeScale);

		Do("click ButtonMenu", "wait 0.1");
		Assert.Contains("ConfirmPanel", Show());
		Do("click No", "wait 0.1");
		Assert.False(Board.GamePaused);
		Assert.DoesNotContain("Confirm", Show());
		Do("click ButtonMenu", "wait 0.1", "click Yes");
		Assert.StartsWith("panels: Levels\n", Show());
		// Once back on the level list, no line starts with "board", so Board8 gives an empty
		// string.
		Assert.Equal(string.Empty, Board8());
	}

	[Fact]
	public void ClearingTheFurthestClassicLevelOpensTheNextAndContinuePlaysIt()
	{
		Start("Btn_Classic", 1);
		PlayToEnd();
		string shown = Show();
		Assert.Contains("EndPanel", shown);
		Assert.Contains("Score_Label: Steps left", shown);
		Assert.Equal("you_win", GameObject.Find("LABELNAME2").GetComponent<UISprite>().spriteName);
		// Clearing level 1 raises the saved classic level to 2, and Continue then starts level 2,
		// which opens with 250 points and 12 steps.
		Assert.Equal(2, PlayerPrefs.GetInt("Classic_Level"));
		Do("click Continue");
		Assert.Equal(2, ClassicModePrefs.level);
		Assert.Contains("ScoreLabel: 250\nStepsLabel: 12", Show());
		Assert.DoesNotContain("EndPanel", Show());
	}

	[Fact]
	public void RunningOutOfStepsShowsTheGameOverPanelAndRestartPlaysAgain()
	{
		// Level 40's button takes clicks only when the saved level is at least 40.
		PlayerPrefs.SetInt("Classic_Level", 40);
		Start("Btn_Classic", 40);
		PlayToEnd();
		Assert.True(Board.TimeOut);
		Assert.Contains("EndPanel", Show());
		Assert.Equal("dont", GameObject.Find("LABELNAME1").GetComponent<UISprite>().spriteName);
		Do("click EndPanel/Restart");
		Assert.False(Board.TimeOut);
		Assert.Contains("StepsLabel: 50", Show());
		Assert.DoesNotContain("EndPanel", Show());
	}

	[Fact]
	public void TheLastQuestLevelGivesTheAchievementAndTheFinalPicture()
	{
		PlayerPrefs.SetInt("Quest_Level", 40);
		Start("Btn_Quest", 40);
		PlayToEnd();
		Assert.True(Board.CleanSlate);
		Assert.Equal("0000001", PlayerPrefs.GetString("Acvivements"));
		string shown = Show();
		Assert.Contains("AchievementTab", shown);
		Assert.Contains("Ach_Tab: Questrider", shown);
		Assert.True(GameObject.Find("~FinalCat").activeSelf);
	}

	[Theory]
	[InlineData(2)]
	[InlineData(5)]
	[InlineData(10)]
	[InlineData(12)]
	[InlineData(24)]
	public void EveryQuestKindIsClearedThroughPlay(int level)
	{
		PlayerPrefs.SetInt("Quest_Level", level);
		Start("Btn_Quest", level);
		PlayToEnd();
		Assert.True(Board.CleanSlate);
		// Clearing a quest level saves the next one. For example, level 24 leaves Quest_Level at
		// 25.
		Assert.Equal(level + 1, PlayerPrefs.GetInt("Quest_Level"));
	}

	[Fact]
	public void BalanceLabelsCountWhatEachTypeHasCollected()
	{
		PlayerPrefs.SetInt("Quest_Level", 8);
		Start("Btn_Quest", 8);
		Assert.Contains("BalanceCount2: 0\nBalanceCount1: 0", Show());
		PlayToEnd();
		Assert.True(Board.CleanSlate);
		// Both counters start at 0 and read 12 and 10 once the level is cleared.
		Assert.Contains("BalanceCount2: 12\nBalanceCount1: 10", Show());
	}

	[Fact]
	public void BlitzEndsWhenTheTimeRunsOut()
	{
		Start("Btn_Blitz");
		HintedMove();
		// A single move is played, and waiting 45 seconds of scaled time brings up the end panel.
		Do("wait 45");
		string shown = Show();
		Assert.Contains("EndPanel", shown);
		Assert.Contains("Score_Label: Your score " + ScoresManager.CurrentPoints, shown);
		Assert.Contains("Score_Label_Time: Your time 6", shown);
	}
}
