// Drives the host's scene with the player's commands, as a player at the console would.
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play
{
	protected Play()
	{
		PlayerPrefs.DeleteAll();
		Board.CleanSlate = Board.TimeOut = false;
		Board.blockedCombos.Clear();
		Random.seed = 7;
		Scene.Build();
	}

	protected static string Do(params string[] commands)
	{
		return string.Join("\n", commands.Select(Commands.Run)).Trim();
	}

	protected static string Show()
	{
		return Commands.Run("show");
	}

	/// <summary>Starts a game from the menus: a mode button, then a level button for classic and quest.</summary>
	protected static void Start(string mode, int level = 0)
	{
		Do("click Play", "click " + mode);
		if (level > 0)
			Do("click " + level);
		Do("click ButtonBack");
	}

	/// <summary>Asks for a hint and plays the move it marks.</summary>
	protected static void HintedMove()
	{
		Do("click ButtonHint");
		string[] board = Show().Split('\n').SkipWhile(l => !l.StartsWith("board")).Skip(1).ToArray();
		int[] cells = Enumerable.Range(0, board.Length)
			.SelectMany(r => board[r].Split(' ').Select((p, x) => p.EndsWith("*") ? new[] { x, board.Length - 1 - r } : null))
			.Where(c => c != null).SelectMany(c => c).ToArray();
		Do("drag " + string.Join(" ", cells), "wait 0.1");
	}

	/// <summary>Plays hinted moves until the level ends, then lets the end panel come in.</summary>
	protected static void PlayToEnd(int moves = 300)
	{
		for (int i = 0; i < moves && !Board.CleanSlate && !Board.TimeOut; i++)
			HintedMove();
		Do("wait 2");
	}
}
