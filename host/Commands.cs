// The player's side of the host: clicks, drags on the board, waiting, and what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Commands
{
	public const string Help = "commands: click NAME (or PANEL/NAME), drag X1 Y1 X2 Y2, wait SECONDS, show, quit";

	public static string Run(string line)
	{
		// Empty entries are dropped, so extra spaces do not matter. A blank line returns an empty
		// string, which Program does not print.
		string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return string.Empty;
		switch (words[0])
		{
			case "click":
				// The remaining words are joined again, so a name with spaces still matches.
				return Click(string.Join(" ", words.Skip(1)));
			case "drag":
				// Board.Update reads the press and the release on separate frames, so each mouse
				// change gets its own frame.
				int[] cells = words.Skip(1).Select(int.Parse).ToArray();
				Input.SetMouse(GridPositions.GetVector(cells[0], cells[1]), true, false);
				Engine.Frame();
				Input.SetMouse(GridPositions.GetVector(cells[2], cells[3]), false, true);
				Engine.Frame();
				return string.Empty;
			case "wait":
				// Seconds become frames at 60 per second, so "wait 0.5" runs 30 frames. The cast
				// truncates, so "wait 0.01" runs none. InvariantCulture makes "." the decimal
				// point.
				for (int i = (int)(float.Parse(words[1], CultureInfo.InvariantCulture) * 60f); i > 0; i--)
					Engine.Frame();
				return string.Empty;
			case "show":
				return Show();
		}
		// Any unknown first word returns the help text.
		return Help;
	}

	/// <summary>What a tap does: OnClick to the active object, unless its collider is off.</summary>
	static string Click(string path)
	{
		string[] names = path.Split('/');
		GameObject go = GameObject.Find(names[0]);
		// Every later name must be an active direct child. An inactive step ends the walk and
		// reports nothing showing.
		for (int i = 1; go != null && i < names.Length; i++)
		{
			Transform child = go.transform.FindChild(names[i]);
			go = child != null && child.gameObject.activeSelf ? child.gameObject : null;
		}
		if (go == null)
			return "nothing named " + path + " is showing";
		// Every object made by Scene.Button has a Collider, so it passes this check.
		if (go.collider == null || !go.collider.enabled)
			return path + " takes no click";
		go.SendMessage("OnClick");
		Engine.Frame();
		return string.Empty;
	}

	static string Show()
	{
		List<string> panels = new List<string>();
		List<string> labels = new List<string>();
		Walk(Scene.Root, panels, labels);
		StringBuilder text = new StringBuilder();
		text.AppendLine("panels: " + string.Join(", ", panels));
		text.AppendLine("background: " + GameObject.Find("Background").GetComponent<UISprite>().spriteName);
		foreach (string label in labels)
			text.AppendLine(label);
		Board board = Board.Instance;
		Transform pieces = board.transform;
		// The board is drawn only after StartBoard has made the Piece_x_y clones.
		if (pieces.FindChild("Piece_0_0") != null)
		{
			text.AppendLine("board (top row first, * hinted):");
			for (int y = board.rows - 1; y >= 0; y--)
			{
				List<string> row = new List<string>();
				for (int x = 0; x < board.columns; x++)
				{
					GameObject piece = pieces.FindChild("Piece_" + x + "_" + y).gameObject;
					UISprite sprite = piece.GetComponent<UISprite>();
					// "--" marks a piece hidden by HideCards. ShowHint colours pieces yellow (blue
					// 0) and ClearHint white, so a blue value below 1 means hinted.
					row.Add(!piece.activeSelf ? "--" : sprite.spriteName + (sprite.color.b < 1f ? "*" : ""));
				}
				text.AppendLine(string.Join(" ", row));
			}
		}
		return text.ToString().TrimEnd();
	}

	/// <summary>Shown objects: active, and not slid off screen by their position tween.</summary>
	static void Walk(Transform parent, List<string> panels, List<string> labels)
	{
		for (int i = 0; i < parent.childCount; i++)
		{
			Transform child = parent.GetChild(i);
			TweenPosition slide = child.GetComponent<TweenPosition>();
			// A sliding panel counts as shown only within 1 unit of its tween's end point.
			if (!child.gameObject.activeSelf || (slide != null && (child.localPosition - slide.to).sqrMagnitude > 1f))
				continue;
			// Only direct children of the root that have children count as panels, and the board
			// is left out.
			if (parent == Scene.Root && child.childCount > 0 && child.GetComponent<Board>() == null)
				panels.Add(child.name);
			UILabel label = child.GetComponent<UILabel>();
			if (label != null && label.text.Length > 0)
				labels.Add(child.name + ": " + label.text.Replace("\n", " "));
			Walk(child, panels, labels);
		}
	}
}
