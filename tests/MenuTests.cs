/*
 * Drives the menus: the mode chooser, the level list, page arrows, the skin button and the forum
 * link. Do returns a "takes no click" message for a button that cannot be clicked, which is how
 * locked levels show up. Each test starts from empty preferences.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void PlayOpensTheModeChooserAndBackReturns()
	{
		Do("click Play");
		Assert.StartsWith("panels: ModeChooser\nbackground: background_2", Show());
		Do("click Back");
		Assert.StartsWith("panels: MainMenu\nbackground: background_1", Show());
	}

	[Fact]
	public void ClassicAndQuestOpenTheSavedLevels()
	{
		PlayerPrefs.SetInt("Classic_Level", 3);
		Do("click Play", "click Btn_Classic");
		Assert.StartsWith("panels: Levels", Show());
		// With level 3 saved, every higher level button is closed, including the last one, 40.
		Assert.Equal("4 takes no click", Do("click 4"));
		Assert.Equal("40 takes no click", Do("click 40"));
		Do("click 3");
		Assert.Equal(3, ClassicModePrefs.level);
		Assert.Contains("StepsLabel: 13", Show());

		Do("click Game/ButtonMenu", "click Yes", "click Back", "click Btn_Quest");
		// No quest level is saved yet, so only level 1 is open.
		Assert.Equal("2 takes no click", Do("click 2"));
		Do("click 1");
		Assert.Contains("Tutorial_Quest", Show());
	}

	[Fact]
	public void BlitzAndPokerStartAGameAtOnce()
	{
		Do("click Play", "click Btn_Blitz");
		Assert.True(Board.Instance.isBlitzGame);
		Assert.Contains("board", Show());
		Do("click ButtonBack", "click Game/ButtonMenu", "click Yes");
		Assert.StartsWith("panels: MainMenu", Show());
		Do("click Play", "click Btn_Poker");
		Assert.True(Board.Instance.isPokerGame);
		Assert.Contains("panels: Game, Tutorial_Poker", Show());
	}

	[Fact]
	public void ArrowsScrollTheLevelPagesBothWays()
	{
		Do("click Play", "click Btn_Classic");
		Transform pages = GameObject.Find("DragPanelLevels").transform;
		Do("click ButtonRight");
		float right = pages.localPosition.x;
		Do("click ButtonLeft", "click ButtonLeft");
		// One step right followed by two steps left ends at the mirror position. For example, -100
		// after the right arrow ends at +100.
		Assert.True(right < 0f && pages.localPosition.x == -right);
	}

	[Fact]
	public void SkinButtonSavesTheSkinThePiecesWear()
	{
		// On the main menu, button "2" saves skin 2, and the last shown line must then name a
		// piece wearing the "2_" prefix.
		Do("click 2");
		Assert.Equal(2, PlayerPrefs.GetInt("Skin"));
		Start("Btn_Blitz");
		Assert.Contains("2_", Show().Split('\n')[^1]);
	}

	[Fact]
	public void ForumOpensItsAddressAndAPieceLogsClicks()
	{
		// Both console writers are caught because the stub prints opened addresses to standard
		// output and logs to standard error. The finally block puts them back even when a command
		// throws.
		TextWriter output = Console.Out, errors = Console.Error;
		StringWriter seen = new StringWriter();
		Console.SetOut(seen);
		Console.SetError(seen);
		try
		{
			Do("click Forum");
			Start("Btn_Blitz");
			Do("click Piece_0_0");
		}
		finally
		{
			Console.SetOut(output);
			Console.SetError(errors);
		}
		Assert.Contains("Open URL: http", seen.ToString());
		Assert.Contains("CLICK", seen.ToString());
	}
}
