// The engine's scene loader, in code: builds the objects the scripts find by name or are wired to, with blank art.
using System.Linq;
using UnityEngine;

public static class Scene
{
	public static Transform Root;

	public static void Build()
	{
		Engine.Reset();
		// Root is static: Commands.Walk and SlidingPanel read it, and each Build replaces it.
		Root = new GameObject("UIRoot").transform;
		GameObject prefabs = Make("Prefabs", Root);
		// Inactive, so templates kept under it (Piece, Tile, tutorial screens) are skipped by Walk
		// and cannot be found by GameObject.Find.
		prefabs.SetActive(false);

		GUIManagerClass gui = Make("GUIManager", Root).AddComponent<GUIManagerClass>();
		Board board = Make("BoardManager", Root).AddComponent<Board>();
		GameObject manager = Make("GameManager", Root);
		GameManager game = manager.AddComponent<GameManager>();
		Make("Fade", Root).AddComponent<UISprite>().gameObject.AddComponent<TweenAlpha>();
		Make("_BkFade_All", Root).AddComponent<UISprite>().gameObject.AddComponent<TweenAlpha>();
		gui.Background = Make("Background", Root).AddComponent<UISprite>();
		// Background must be assigned first, because SetBackgroundPicture writes its spriteName,
		// which Show prints.
		gui.SetBackgroundPicture(1);
		Label("MessageLabel", Root);

		// Main menu, mode chooser and levels panels.
		GameObject mainMenu = Make("MainMenu", Root);
		GameObject chooser = Make("ModeChooser", Root);
		GameObject levels = Make("Levels", Root);
		// Of the menu panels, only MainMenu starts active.
		chooser.SetActive(false);
		levels.SetActive(false);
		gui.PanelMainMenu = mainMenu;
		gui.PanelLevelsMenu = levels;
		Button("Play", mainMenu.transform, null, "EnablePlayMode").AddComponent<MainMenu_PlayModeEnable>().PanelLevelChooser = chooser;
		for (int i = 0; i < 3; i++)
			Button(i.ToString(), mainMenu.transform).AddComponent<Save_Skin>();
		Button("Forum", mainMenu.transform).AddComponent<OpenUrl>();

		Transform drag = Make("DragPanelLevels", levels.transform).AddComponent<UIDraggablePanel>().transform;
		Transform first = Make("Lvls_1_20", drag).transform;
		Transform second = Make("Lvls_21_40", drag).transform;
		// Forty level buttons: 1 to 20 go under Lvls_1_20 and 21 to 40 under Lvls_21_40, each with
		// a "Z" sprite child.
		for (int n = 1; n <= 40; n++)
		{
			GameObject level = Button(n.ToString(), n <= 20 ? first : second, null, "StartLevel");
			level.AddComponent<UIButton>();
			level.AddComponent<LevelMenu_LevelButtonActivity>();
			Make("Z", level.transform).AddComponent<UISprite>();
		}
		Button("ButtonLeft", levels.transform).AddComponent<LevelMenu_ArrowButton>();
		Button("ButtonRight", levels.transform).AddComponent<LevelMenu_ArrowButton>();
		// The levels panel's Back goes to the mode chooser, and the chooser's Back below goes to
		// the main menu.
		Button("Back", levels.transform, null, "DisablePlayMode").AddComponent<MainMenu_PlayModeBackButton>().PanelMainMenu = chooser;

		foreach (string mode in new[] { "Btn_Classic", "Btn_Quest", "Btn_Blitz", "Btn_Poker" })
		{
			LevelMenu_PlayModeActivate activate = Button(mode, chooser.transform, null, "DisablePlayMode").AddComponent<LevelMenu_PlayModeActivate>();
			activate.PanelAllLevels = levels;
			activate.Lvls_1_20 = first;
			activate.Lvls_21_40 = second;
		}
		Button("Back", chooser.transform, null, "DisablePlayMode").AddComponent<MainMenu_PlayModeBackButton>().PanelMainMenu = mainMenu;

		// The game's own labels and buttons.
		GameObject play = Make("Game", Root);
		play.SetActive(false);
		gui.GamePlayLabels = play;
		board.GUIMANAGER = gui;
		// Chained assignment: one label is Board's score label and also both GameManager's
		// NonPoker and Poker. The steps label below is also BlitzTime.
		board.scoreLabel = game.NonPoker = game.Poker = Label("ScoreLabel", play.transform);
		board.stepsLabel = game.BlitzTime = Label("StepsLabel", play.transform);
		// These buttons target the GameManager object, so its components receive the message.
		Button("ButtonPause", play.transform, manager, "Pause");
		game.ButtonMenu = Button("ButtonMenu", play.transform, manager, "ReturnToMenuFromIngameButton");
		Button("ButtonHint", play.transform, manager, "ActivateHint");
		gui.CameraTwo = Hidden("CameraTwo", Root);
		gui.DepthDistance = Hidden("DepthDistance", Root);
		gui.TimeBar = Hidden("TimeBar", play.transform);
		gui.TimeBar.AddComponent<UISlider>();

		Transform quest = Make("Quest", play.transform).transform;
		// Slots 0 and 3 are left null.
		gui.QuestGUI = new GameObject[8];
		gui.QuestGUI[1] = Hidden("Requirement", quest);
		Label("Count", gui.QuestGUI[1].transform);
		Make("Icon", gui.QuestGUI[1].transform).AddComponent<UISprite>();
		gui.QuestGUI[2] = Label("TaskLabel", quest).gameObject;
		gui.QuestGUI[4] = Make("BalanceIcon2", quest).AddComponent<UISprite>().gameObject;
		gui.QuestGUI[5] = Make("BalanceIcon1", quest).AddComponent<UISprite>().gameObject;
		gui.QuestGUI[6] = Label("BalanceCount2", quest).gameObject;
		gui.QuestGUI[7] = Label("BalanceCount1", quest).gameObject;

		// Poker parts.
		Transform poker = Make("Poker", play.transform).transform;
		board.CardsForPoker = Enumerable.Range(0, 5).Select(i => Make("Card" + i, poker).AddComponent<UISprite>()).ToArray();
		for (int i = 0; i < 5; i++)
			board.CardsForPoker[i].transform.localPosition = new Vector3(-400 + i * 200, 0, -1);
		gui.CombosInfo = Hidden("CombosInfo", poker);
		gui.ComboLabel = Label("ComboLabel", poker).gameObject;
		gui.ComboLabel.AddComponent<TweenColor>();
		gui.PointsLabel = Label("PointsLabel", poker).gameObject;
		gui.PointsLabel.AddComponent<TweenColor>();
		gui.Joker = Make("Joker", poker);
		gui.Joker.AddComponent<tk2dSpriteAnimator>();
		gui.Joker.AddComponent<MeshRenderer>().enabled = false;
		gui.Joker.AddComponent<tk2dSprite>();
		gui.Joker.AddComponent<TweenScale>();
		gui.BlockBar = Hidden("BlockBar", poker).AddComponent<UISlider>();
		gui.BlockCombos = Enumerable.Range(0, 8).Select(i => Hidden("Blocked_" + i, poker)).ToArray();
		gui.AdviceLabel = Label("AdviceLabel", poker);
		// The advice label stays hidden until EnableAdviceText turns it on.
		gui.AdviceLabel.gameObject.SetActive(false);
		gui.Skull = Make("Skull", poker);
		gui.PokerFade = Hidden("PokerFade", poker);

		// Pieces and tiles.
		board.piecePrefab = Make("Piece", prefabs.transform);
		board.piecePrefab.AddComponent<UISprite>();
		board.piecePrefab.AddComponent<Collider>();
		board.piecePrefab.AddComponent<GetPieceType>();
		board.tilePrefab = Make("Tile", prefabs.transform);
		board.tilePrefab.AddComponent<UISprite>();

		// Sliding panels: the achievement tab, the end, pause and confirm panels.
		GameObject tab = SlidingPanel("AchievementTab");
		tab.AddComponent<UISprite>();
		game.Ach_Tab = Label("Ach_Tab", tab.transform);
		GameObject end = SlidingPanel("EndPanel");
		Button("Continue", end.transform, manager, "NextLevel");
		Button("Restart", end.transform, manager, "Restart");
		// Closes adds a second UIButtonMessage, so a click sends ReturnToMenu to the manager and
		// Toggle to the panel.
		Closes(Button("MainMenu", end.transform, manager, "ReturnToMenu"), end);
		Transform window = Make("Window", end.transform).transform;
		Make("LABELNAME1", window).AddComponent<UISprite>();
		Make("LABELNAME2", window).AddComponent<UISprite>();
		Hidden("~FinalCat", end.transform);
		game.Score_Label = Label("Score_Label", end.transform);
		game.Score_Label_Time = Label("Score_Label_Time", end.transform);
		GameObject pause = SlidingPanel("PausePanel");
		Button("Resume", pause.transform, manager, "Pause");
		Button("Restart", pause.transform, manager, "Restart");
		GameObject confirm = SlidingPanel("ConfirmPanel");
		Closes(Button("Yes", confirm.transform, manager, "ReturnToMenu"), confirm);
		Button("No", confirm.transform, manager, "Pause");

		// The tutorial screens.
		GameTutorial tutorial = Make("GameTutorial", Root).AddComponent<GameTutorial>();
		// The tutorial screens live under the inactive Prefabs object.
		tutorial.parentTransform = Root;
		tutorial.classic = Tutorial("Tutorial_Classic", prefabs.transform);
		tutorial.quest = Tutorial("Tutorial_Quest", prefabs.transform);
		tutorial.poker = Tutorial("Tutorial_Poker", prefabs.transform);
		tutorial.blitz = Tutorial("Tutorial_Blitz", prefabs.transform);

		// One frame runs after the build.
		Engine.Frame();
	}

	static GameObject Make(string name, Transform parent)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		return go;
	}

	static GameObject Hidden(string name, Transform parent)
	{
		GameObject go = Make(name, parent);
		go.SetActive(false);
		return go;
	}

	static UILabel Label(string name, Transform parent)
	{
		return Make(name, parent).AddComponent<UILabel>();
	}

	/// <summary>A tappable object; with a function, its UIButtonMessage sends it to the target, or to itself.</summary>
	static GameObject Button(string name, Transform parent, GameObject target = null, string function = null)
	{
		GameObject go = Make(name, parent);
		go.AddComponent<Collider>();
		// Without a function the object gets only the Collider, so Click's OnClick reaches just
		// its own components.
		if (function != null)
		{
			UIButtonMessage message = go.AddComponent<UIButtonMessage>();
			message.target = target;
			message.functionName = function;
		}
		return go;
	}

	/// <summary>The button also slides its panel back out, as a button tween does in the scene.</summary>
	static void Closes(GameObject button, GameObject panel)
	{
		UIButtonMessage message = button.AddComponent<UIButtonMessage>();
		message.target = panel;
		message.functionName = "Toggle";
	}

	/// <summary>A panel that slides in from off screen when its tween plays forward.</summary>
	static GameObject SlidingPanel(string name)
	{
		GameObject go = Make(name, Root);
		TweenPosition tween = go.AddComponent<TweenPosition>();
		// Chained assignment: the tween's start and the panel's starting position are both (0,
		// 2000, 0), so Walk skips the panel until it slides in.
		tween.from = go.transform.localPosition = new Vector3(0f, 2000f, 0f);
		return go;
	}

	static GameObject Tutorial(string name, Transform parent)
	{
		GameObject screen = Make(name, parent);
		// Each tutorial screen gets a ButtonBack that sends Back to itself.
		Button("ButtonBack", screen.transform, null, "Back");
		return screen;
	}
}
