/*
 * StartBoard resets the static flags, lays out a columns by rows grid of tile and piece clones
 * from the prefabs, and fills it with random types that form no run but allow at least one move.
 * Each frame, Update first raises the GameManager callbacks when CleanSlate or TimeOut is set,
 * then counts down blitz time, shows a hint after hintTime seconds, and turns a press and release
 * on neighbouring cells into TryMove. Piece types live in the types array and gridDescriptor says
 * which cells take pieces. The sprites follow the types only when RefreshPieces runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The match-three board: builds the grid for the chosen mode, takes the player's swaps, resolves runs and
/// cascades, and tells GameManager through the registered callbacks. Row 0 is the bottom row.
/// </summary>
public partial class Board : MonoBehaviour
{
	public static Board Instance;
	/// <summary>
	/// Per cell: 0 takes pieces, and 5 marks a blocked cell in unblock quests until a neighbour is
	/// destroyed. Collapse and Fill only write types into cells that hold 0.
	/// </summary>
	public static int[,] gridDescriptor;
	/// <summary>
	/// Half the 100-unit spacing between cell centres.
	/// </summary>
	public static float halfStep = 50f;
	public static bool GamePaused, CleanSlate, TimeOut, PlayerCanMove;
	public static int totalDestroyedPieces;
	public static List<int> blockedCombos = new List<int>();

	public int rows = 8;
	public int columns = 8;
	public bool isClassicGame, isQuestGame, isBlitzGame, isPokerGame;
	public GUIManagerClass GUIMANAGER;
	public QuestClass qc;
	public UILabel scoreLabel;
	public UILabel stepsLabel;
	public GameObject piecePrefab;
	public GameObject tilePrefab;
	public UISprite[] CardsForPoker;

	public float hintTime = 5f;
	public float hintTimer;
	public float levelTime = 1f;
	public float pointsToComplete;
	public int triesforBlockedCombos = 1;
	public int HighestBlockedCombo;
	public bool isBlocking, isUnblocking;

	public CheckBonusDelegate CheckBonusMethod;
	public LevelClearedDelegate LevelClearedMethod;
	public TimedOutDelegate TimedOutMethod;
	public ShowFinalComboDelegate ShowFinalComboMethod;
	public BlockComboShowInUIDelegate BlockComboShowInUIMethod;
	public ShowSimplePointsLabelAnimationDelegate ShowSimplePointsLabelAnimationMethod;
	public UnBlockComboShowInUIDelegate UnBlockComboShowInUIMethod;

	/// <summary>
	/// Index 0 is the empty sprite and 1 to 7 are the piece types. Random.Range(1,
	/// typeNames.Length) on ints excludes the upper bound, so it yields 1 to 7. DealCard also uses
	/// these names as card sprites.
	/// </summary>
	static readonly string[] typeNames = { "_block", "_q", "_j", "_dragon", "_t", "_k", "_castle", "_10" };

	int[,] types = new int[0, 0];
	GameObject[,] pieces = new GameObject[0, 0];
	BoardTile[,] tiles = new BoardTile[0, 0];
	int steps, comboSteps, classicTarget, movePoints, lastCombo;
	List<int> hand = new List<int>();
	List<Point> hinted = new List<Point>();
	Vector3[] cardPlaces;
	Point pressed;

	void Awake()
	{
		Instance = this;
		gridDescriptor = new int[columns, rows];
		// The card positions set in the scene are kept here so ResetDeck can move the cards back
		// to them.
		cardPlaces = CardsForPoker.Select(c => c.transform.localPosition).ToArray();
	}

	public void StartBoard()
	{
		// Game time runs at 1.5 times real time, which speeds up the blitz countdown and the hint
		// delay.
		Time.timeScale = 1.5f;
		GamePaused = CleanSlate = TimeOut = false;
		PlayerCanMove = true;
		GUIMANAGER.SetStanceCameraTwo(true);
		GUIMANAGER.SetDepthDistance(true);
		GUIMANAGER.ShowGamePlayLabels(true);
		GUIMANAGER.EnableCombosInfo(isPokerGame);
		GUIMANAGER.SetStanceTimeBar(isBlitzGame);
		// The old clones are destroyed before the arrays are replaced, or they would stay under
		// the board.
		CleanExistingPieces(true);

		gridDescriptor = new int[columns, rows];
		GridPositions.Init();
		types = new int[columns, rows];
		pieces = new GameObject[columns, rows];
		tiles = new BoardTile[columns, rows];
		hintTimer = 0f;
		hinted.Clear();
		pressed = null;

		if (isClassicGame)
			SetClassicLevel();
		qc = null;
		if (isQuestGame)
		{
			qc = new QuestClass();
			steps = qc.GetStepsForLevel();
			// The bottom N rows are blocked: with N = 2, rows 0 and 1 get 5 in every column.
			if (qc.GetisUnblock())
				for (int y = 0; y < qc.GetLevelNumberForUnblockTileMode(); y++)
					for (int x = 0; x < columns; x++)
						gridDescriptor[x, y] = 5;
		}
		if (isBlitzGame)
		{
			levelTime = 1f;
			PlayerPrefs.SetFloat("TimeBlitz", 0f);
		}
		if (isBlitzGame || isPokerGame)
		{
			ScoresManager.ZeroCurrentScore();
			scoreLabel.text = "0";
		}
		if (isPokerGame)
		{
			SetComboSteps(10);
			triesforBlockedCombos = 1;
			lastCombo = 0;
			ResetDeck();
			// This loop ends only because UnBlockComboShowInUIMethod removes the entry from
			// blockedCombos. The last entry is passed with isLast true.
			while (blockedCombos.Count > 0)
				UnBlockComboShowInUIMethod(blockedCombos[blockedCombos.Count - 1], blockedCombos.Count == 1);
		}

		for (int y = 0; y < rows; y++)
			for (int x = 0; x < columns; x++)
			{
				// The grid is centred on 0. With 8 columns, x = 0 gives (0 - 8 + 1) * 50 = -350
				// and x = 7 gives 350, so centres are 100 apart.
				Vector3 place = new Vector3((x * 2 - columns + 1) * halfStep, (y * 2 - rows + 1) * halfStep, 0f);
				GridPositions.SetPosition(x, y, place.x, place.y);
				tiles[x, y] = new BoardTile(Place(tilePrefab, "Tile_", x, y, place), TileType.TodoNormal);
				pieces[x, y] = Place(piecePrefab, "Piece_", x, y, place);
			}
		Fill();
		ShowSteps();
		ShowTutorialOnFirstGame();
	}

	GameObject Place(GameObject prefab, string prefix, int x, int y, Vector3 place)
	{
		GameObject go = Instantiate(prefab) as GameObject;
		go.name = prefix + x + "_" + y;
		go.transform.parent = transform;
		go.transform.localPosition = place;
		return go;
	}

	void ShowTutorialOnFirstGame()
	{
		// Tutorial numbers are 1 for blitz, 2 for poker, 3 for classic, and 4 otherwise (quest).
		// Each one is shown only the first time its PlayerPrefs flag is unset.
		int type = isBlitzGame ? 1 : isPokerGame ? 2 : isClassicGame ? 3 : 4;
		if (PlayerPrefs.GetInt("Tutorial_" + type) == 1)
			return;
		PlayerPrefs.SetInt("Tutorial_" + type, 1);
		PlayerPrefs.Save();
		GameObject.Find("GameTutorial").GetComponent<GameTutorial>().ShowTutorial(type);
	}

	void SetClassicLevel()
	{
		// Level 3 gives a target of 300 points in 13 steps.
		classicTarget = 150 + 50 * ClassicModePrefs.level;
		steps = 10 + ClassicModePrefs.level;
		movePoints = 0;
		pointsToComplete = classicTarget;
		scoreLabel.text = classicTarget.ToString();
		ShowSteps();
	}

	public void NextClassicLevel()
	{
		// The level is capped at 40. This resets only the target and the steps, not the pieces on
		// the board.
		ClassicModePrefs.level = Mathf.Min(ClassicModePrefs.level + 1, 40);
		SetClassicLevel();
	}

	public void NextQuestLevel()
	{
		QuestClass.level = Mathf.Min(QuestClass.level + 1, 40);
		StartBoard();
	}

	public IEnumerator HideCards(bool hide)
	{
		foreach (GameObject piece in pieces)
			piece.SetActive(!hide);
		yield return null;
	}

	public void CleanExistingPieces(bool withTiles)
	{
		foreach (GameObject piece in pieces)
			Destroy(piece);
		pieces = new GameObject[0, 0];
		if (!withTiles)
			return;
		foreach (BoardTile tile in tiles)
			Destroy(tile.Tile);
		tiles = new BoardTile[0, 0];
	}

	/// <summary>
	/// The end checks come before the pause check: poker pauses the board while it sets them.
	/// </summary>
	void Update()
	{
		if (CleanSlate)
		{
			LevelClearedMethod();
			return;
		}
		if (TimeOut)
		{
			TimedOutMethod();
			return;
		}
		if (GamePaused || pieces.Length == 0)
			return;

		if (isBlitzGame)
		{
			// levelTime is a fraction of one minute, so 1 means 60 seconds. When it reaches 0 the
			// board sets CleanSlate, not TimeOut, so the cleared callback runs.
			levelTime -= Time.deltaTime / 60f;
			// TimeBlitz adds up the seconds played in this blitz game.
			PlayerPrefs.SetFloat("TimeBlitz", PlayerPrefs.GetFloat("TimeBlitz") + Time.deltaTime);
			if (levelTime <= 0f)
			{
				levelTime = 0f;
				CleanSlate = true;
			}
			ShowSteps();
		}

		hintTimer += Time.deltaTime;
		// Only one hint shows at a time: a non-empty hinted list blocks a new one until ClearHint
		// empties it and restarts the timer.
		if (hintTimer >= hintTime && hinted.Count == 0)
			ShowHint();

		if (!PlayerCanMove)
			return;
		if (Input.GetMouseButtonDown(0))
			pressed = CellUnderMouse();
		if (Input.GetMouseButtonUp(0) && pressed != null)
		{
			Point released = CellUnderMouse();
			// A negative x is treated as outside the grid. The Manhattan distance must be 1, so
			// diagonal drags (distance 2) and long drags do nothing.
			if (pressed.x >= 0 && released.x >= 0 && Mathf.Abs(pressed.x - released.x) + Mathf.Abs(pressed.y - released.y) == 1)
				TryMove(pressed, released);
			pressed = null;
		}
	}

	Point CellUnderMouse()
	{
		return GridPositions.GetGridPosition(Camera.main.ScreenToWorldPoint(Input.mousePosition));
	}

	void ShowHint()
	{
		List<Point[]> moves = FindMoves();
		if (moves.Count == 0)
			return;
		// Picks one random move and highlights its two cells.
		hinted.AddRange(moves[Random.Range(0, moves.Count)]);
		foreach (Point p in hinted)
			pieces[p.x, p.y].GetComponent<UISprite>().color = new Color(1f, 1f, 0f, 1f);
	}

	void ClearHint()
	{
		foreach (Point p in hinted)
			pieces[p.x, p.y].GetComponent<UISprite>().color = Color.white;
		hinted.Clear();
		hintTimer = 0f;
	}

	/// <summary>
	/// Swaps two pieces and resolves the runs and cascades; a swap that makes no run is taken back.
	/// </summary>
	void TryMove(Point a, Point b)
	{
		// Only the types are swapped; the sprites change when RefreshPieces runs. A swap that
		// makes no run is swapped straight back.
		Swap(a, b);
		List<List<Point>> runs = FindRuns();
		if (runs.Count == 0)
		{
			Swap(a, b);
			return;
		}
		ClearHint();
		totalDestroyedPieces = 0;
		while (runs.Count > 0)
		{
			// Runs are marked first, so a cell shared by a horizontal and a vertical run is
			// destroyed and counted once. An L of 3 and 3 sharing a corner counts 5 pieces.
			bool[,] destroyed = new bool[columns, rows];
			foreach (List<Point> run in runs)
			{
				int type = types[run[0].x, run[0].y];
				if (isQuestGame)
				{
					qc.DecreaseCountType(type, run.Count);
					if (qc.IsTetris)
						qc.CurrentMatchesTetris++;
				}
				// One card is dealt per run, not per piece, and dealing stops once the hand holds
				// five.
				if (isPokerGame && hand.Count < 5)
					DealCard(type);
				foreach (Point p in run)
					destroyed[p.x, p.y] = true;
			}
			for (int y = 0; y < rows; y++)
				for (int x = 0; x < columns; x++)
					if (destroyed[x, y])
					{
						DestroyPiece(x, y);
						totalDestroyedPieces++;
					}
			Collapse();
			runs = FindRuns();
		}
		// The sprites are updated once, after the cascades have settled.
		RefreshPieces();
		CheckBonusMethod();
		EndMove();
		// A board with no move left is filled again from scratch.
		if (FindMoves().Count == 0)
			Fill();
	}

	void DestroyPiece(int x, int y)
	{
		types[x, y] = 0;
		if (isQuestGame && qc.GetisAlchemy())
		{
			tiles[x, y].Type = TileType.Black;
			tiles[x, y].Tile.GetComponent<UISprite>().spriteName = "tile_black";
		}
		// In unblock quests, destroying a piece opens any blocked cell directly next to it.
		if (isQuestGame && qc.GetisUnblock())
			foreach (Point n in new[] { new Point { x = x - 1, y = y }, new Point { x = x + 1, y = y }, new Point { x = x, y = y - 1 }, new Point { x = x, y = y + 1 } })
				if (n.x >= 0 && n.y >= 0 && n.x < columns && n.y < rows && gridDescriptor[n.x, n.y] == 5)
					gridDescriptor[n.x, n.y] = 0;
	}

	void EndMove()
	{
		// Each destroyed piece is worth 10 points, so 5 pieces give 50.
		int points = totalDestroyedPieces * 10;
		if (isClassicGame || isBlitzGame)
			ShowSimplePointsLabelAnimationMethod(points);
		if (isClassicGame || isQuestGame)
			steps--;
		if (isBlitzGame)
			levelTime = Mathf.Min(1f, levelTime + totalDestroyedPieces / 60f);
		if (isClassicGame)
		{
			movePoints += points;
			if (movePoints >= classicTarget)
				ClassicLevelCleared();
		}
		if (isQuestGame)
		{
			if (qc.GetisAlchemy() && tiles.Cast<BoardTile>().All(t => t.Type == TileType.Black))
				CleanSlate = true;
			// An unblock quest is cleared when no 5 remains, and also the collection goal is met
			// if the quest has one.
			if (qc.GetisUnblock() && !gridDescriptor.Cast<int>().Contains(5) && (!qc.GetisCollecting() || qc.isCompleted()))
				CleanSlate = true;
		}
		// Running out of steps times the level out only if the last move did not clear it.
		if ((isClassicGame || isQuestGame) && steps == 0 && !CleanSlate)
			TimeOut = true;
		ShowSteps();
	}

	void ClassicLevelCleared()
	{
		CleanSlate = true;
		// The next level unlocks only when the player is on the highest level unlocked so far.
		if (ClassicModePrefs.level == PlayerPrefs.GetInt("Classic_Level") && ClassicModePrefs.level < 40)
		{
			PlayerPrefs.SetInt("Classic_Level", ClassicModePrefs.level + 1);
			PlayerPrefs.Save();
		}
	}

	void ShowSteps()
	{
		if (isBlitzGame)
			stepsLabel.text = Mathf.CeilToInt(levelTime * 60f).ToString();
		else
			stepsLabel.text = (isPokerGame ? comboSteps : steps).ToString();
	}

	void Swap(Point a, Point b)
	{
		int t = types[a.x, a.y];
		types[a.x, a.y] = types[b.x, b.y];
		types[b.x, b.y] = t;
	}

	/// <summary>
	/// Pieces fall into the emptied cells of their column and new ones fill from the top.
	/// </summary>
	void Collapse()
	{
		for (int x = 0; x < columns; x++)
		{
			// Survivors in open cells are collected bottom up, then written back bottom up, so
			// they drop and the top cells get random types. A column 4, 0, 6 from the bottom
			// becomes 4, 6, random.
			List<int> left = new List<int>();
			for (int y = 0; y < rows; y++)
				if (gridDescriptor[x, y] == 0 && types[x, y] > 0)
					left.Add(types[x, y]);
			int i = 0;
			for (int y = 0; y < rows; y++)
				if (gridDescriptor[x, y] == 0)
					types[x, y] = i < left.Count ? left[i++] : Random.Range(1, typeNames.Length);
		}
	}

	/// <summary>
	/// Random pieces with no run of three, again until at least one move is possible.
	/// </summary>
	void Fill()
	{
		do
		{
			for (int y = 0; y < rows; y++)
				for (int x = 0; x < columns; x++)
				{
					types[x, y] = 0;
					if (gridDescriptor[x, y] != 0)
						continue;
					int t;
					do
						t = Random.Range(1, typeNames.Length);
					while ((x >= 2 && types[x - 1, y] == t && types[x - 2, y] == t) || (y >= 2 && types[x, y - 1] == t && types[x, y - 2] == t));
					types[x, y] = t;
				}
		}
		while (FindMoves().Count == 0);
		RefreshPieces();
	}

	void RefreshPieces()
	{
		for (int y = 0; y < rows; y++)
			for (int x = 0; x < columns; x++)
				if (gridDescriptor[x, y] != -1)
					pieces[x, y].GetComponent<UISprite>().spriteName = types[x, y] == 0 ? typeNames[0] : PlayerPrefs.GetInt("Skin") + typeNames[types[x, y]];
	}

	List<List<Point>> FindRuns()
	{
		List<List<Point>> runs = new List<List<Point>>();
		for (int y = 0; y < rows; y++)
			for (int x = 0; x < columns; x++)
			{
				AddRun(runs, x, y, 1, 0);
				AddRun(runs, x, y, 0, 1);
			}
		return runs;
	}

	/// <summary>
	/// Adds the run of one piece type that starts at (x,y) in direction (dx,dy), when it is three or longer.
	/// </summary>
	void AddRun(List<List<Point>> runs, int x, int y, int dx, int dy)
	{
		int t = types[x, y];
		// A run is started only at its first cell: if the previous cell in that direction has the
		// same type, this cell is skipped, so no part of a run is added twice.
		if (t == 0 || (x - dx >= 0 && y - dy >= 0 && types[x - dx, y - dy] == t))
			return;
		List<Point> run = new List<Point>();
		for (int i = x, j = y; i < columns && j < rows && types[i, j] == t; i += dx, j += dy)
			run.Add(new Point { x = i, y = j });
		if (run.Count >= 3)
			runs.Add(run);
	}

	List<Point[]> FindMoves()
	{
		List<Point[]> moves = new List<Point[]>();
		for (int y = 0; y < rows; y++)
			for (int x = 0; x < columns; x++)
				foreach (Point n in new[] { new Point { x = x + 1, y = y }, new Point { x = x, y = y + 1 } })
				{
					// Only the right and upper neighbours are tried, so each pair is tested once.
					// The trial swap is undone after FindRuns.
					if (n.x >= columns || n.y >= rows || types[x, y] == 0 || types[n.x, n.y] == 0)
						continue;
					Point p = new Point { x = x, y = y };
					Swap(p, n);
					if (FindRuns().Count > 0)
						moves.Add(new[] { p, n });
					Swap(p, n);
				}
		return moves;
	}
}
