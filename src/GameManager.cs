/*
 * Connects the board's event delegates to UI handlers and drives the overlays of a round: the
 * pause and confirm panels, the end-of-round panel, the score labels and the poker combo sequence.
 * Start looks up widgets by scene name and registers handlers on Board.Instance, so the board can
 * then call LevelCleared, TimeOut, ShowCombination and the block delegates. Coordination runs
 * through Board's static flags GamePaused, PlayerCanMove, TimeOut and CleanSlate, and through
 * Time.timeScale, which this code sets to 0 when pausing and 1.5 when play resumes. Coroutines
 * sequence the animations, and guard flags stop the game-over and pause coroutines from starting
 * twice.
 */
using UnityEngine;
using System.Collections;
using System.Linq;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Shows CheckBonus text, which ClearMessage empties three seconds later.
    /// </summary>
    private UILabel		messageLabel;

    /// <summary>
    /// Played forward to slide the end-of-round panel in and backward to slide it out; the pause
    /// and confirm panels work the same way.
    /// </summary>
    private TweenPosition gameOverPanel;
    private TweenPosition pausePanel;
    private TweenPosition confirmPanel;

    /// <summary>
    /// Dims the background behind any open panel; each Play(true) here has a matching Play(false)
    /// when the panel closes.
    /// </summary>
    private TweenAlpha    bkgrndFade;
    private TweenAlpha    menuFade;

    #region user interface elements

    //### GAMEOVER_PANEL ELEMENTS -- BEGIN
    //----- button positions
    private Transform	  homeTransform;
    /// <summary>
    /// TimeOut and LevelCleared move these buttons for each outcome; putting Continue at x 2000
    /// moves it far outside the other buttons' row when there is no next level.
    /// </summary>
    private Transform     restartTransform;
    private Transform     contTransform;

    //----- gameskull description
    private UISprite	  endLabel1;
    /// <summary>
    /// TimeOut and LevelCleared set the sprite names, and MakePixelPerfect resizes each sprite
    /// after it changes.
    /// </summary>
    private UISprite	  endLabel2;

    //----- cat in hood pic
    private GameObject    finalCatTexture;
    //### GAMEOVER_PANEL ELEMENTS -- END

    #endregion
    private GUIManagerClass GUIMANAGER;


    /// <summary>
    /// Makes TimeOut and LevelCleared start GameOverYield only once per round; ResetParameters and
    /// NextLevel clear it again.
    /// </summary>
    private bool		  isStartedCoroutine;
    /// <summary>
    /// Stops a second Pause coroutine from starting while one is still waiting on HideCards.
    /// </summary>
    private bool		  isPauseStarted;
    /// <summary>
    /// When true, Pause and UnPause use the confirm panel instead of the pause panel;
    /// ReturnToMenuFromIngameButton sets it and UnPause clears it.
    /// </summary>
    private bool		  isConfirmPause;

    public UILabel       Ach_Tab;

    public UILabel Score_Label;
    public UILabel Score_Label_Time;
    public UILabel       NonPoker;
    public UILabel       Poker;
    public UILabel BlitzTime;

    /// <summary>
    /// Set by LevelCleared (true) and TimeOut (false); GameOverYield plays the game_over sound only
    /// when it is false.
    /// </summary>
    private bool	  isWinSound;

    public GameObject ButtonMenu;

    /// <summary>
    /// Every lookup is by scene object name, so a renamed or missing object or component fails here
    /// with a null reference, before any delegate is registered.
    /// </summary>
    private void Start()
    {

        //Find widgets
        messageLabel =			GameObject.Find("MessageLabel").GetComponent<UILabel>(); 
        // Clears any text the label has in the scene, so no bonus message shows until CheckBonus
        // sets one.
        messageLabel.text = string.Empty;

        //## GAMEOVER_PANEL ELEMENTS -- BEGIN
        gameOverPanel =			GameObject.Find("EndPanel").GetComponent<TweenPosition>();
        contTransform =			gameOverPanel.transform.FindChild("Continue");
        restartTransform =		gameOverPanel.transform.FindChild("Restart");
        homeTransform =			gameOverPanel.transform.FindChild("MainMenu");
        endLabel1 =				gameOverPanel.transform.FindChild("Window").FindChild("LABELNAME1").GetComponent<UISprite>();
        endLabel2 =				gameOverPanel.transform.FindChild("Window").FindChild("LABELNAME2").GetComponent<UISprite>();
        finalCatTexture =		gameOverPanel.transform.FindChild("~FinalCat").gameObject;
        //## GAMEOVER_PANEL ELEMENTS -- END

        pausePanel =			GameObject.Find("PausePanel").GetComponent<TweenPosition>();
        confirmPanel =			GameObject.Find("ConfirmPanel").GetComponent<TweenPosition>();
        isConfirmPause =		false;
        bkgrndFade =			GameObject.Find("_BkFade_All").GetComponent<TweenAlpha>();
        menuFade =				GameObject.Find("Fade").GetComponent<TweenAlpha>();

        //Add listeners

        //.. board messages
        Board.Instance.CheckBonusMethod = new CheckBonusDelegate( CheckBonus );
	
        //.. end game panels
        Board.Instance.LevelClearedMethod = new LevelClearedDelegate( LevelCleared );
        // Delegates are assigned with =, not +=, so each one replaces any handler the board
        // already held.
        Board.Instance.TimedOutMethod = new TimedOutDelegate( TimeOut );
	    Board.Instance.ShowFinalComboMethod = new ShowFinalComboDelegate( ShowCombination );
	    Board.Instance.BlockComboShowInUIMethod = new BlockComboShowInUIDelegate( BlockCombination );
	    Board.Instance.ShowSimplePointsLabelAnimationMethod = new ShowSimplePointsLabelAnimationDelegate( ShowSimpleAnimPointLabel );
	    Board.Instance.UnBlockComboShowInUIMethod = new UnBlockComboShowInUIDelegate( UnBlockCombination );

	    // GUIMANAGER is used by the poker, block bar and menu code below, so it must be found
	    // before the board raises any of those events.
	    GUIMANAGER = GameObject.Find ("GUIManager").GetComponent<GUIManagerClass> ();
	    }
    /// <summary>
    /// Refills the board's hint countdown to its full hintTime.
    /// </summary>
    private void ActivateHint()
    {
        Board.Instance.hintTimer = Board.Instance.hintTime;
    }

    /// <summary>
    /// isRestart is true when called from Restart and false from ReturnToMenu; some resets run only
    /// on a restart.
    /// </summary>
    private void ResetParameters(bool isRestart)
    {
        // Blitz always starts from zero score, levelTime 1 and a stored TimeBlitz of 0, whether
        // restarting or leaving.
        if (Board.Instance.isBlitzGame)
	    {
		    ScoresManager.ZeroCurrentScore();
		    Board.Instance.scoreLabel.text = ScoresManager.CurrentPoints.ToString ();
	   	    Board.Instance.levelTime = 1.0f;
		    PlayerPrefs.SetFloat ("TimeBlitz", 0f);
	    }
        if(Board.Instance.isPokerGame && isRestart)
        {
            // A restarted poker round gets 10 combo steps again.
            Board.Instance.SetComboSteps(10);

        }

        if (Board.Instance.isClassicGame && isRestart)
        {
            // GameOverYield and Pause both leave Board.GamePaused true, so this Pause call takes
            // its unpause branch: it hides the panel, restores the time scale and shows the cards.
            StartCoroutine(Pause());
        }

        if (Board.Instance.isQuestGame)
	    {
		    // Quest pieces are cleared both on restart and on leaving for the menu.
		    Board.Instance.qc.ClearListPieces();
            if(isRestart)
            {
		        StartCoroutine(Pause ());
            }
	    }

	    Board.CleanSlate = false;
	    Board.TimeOut = false;

        if(!isRestart)
        {
            // Empties the name of any method queued to run when the end panel's tween finishes, so
            // leaving for the menu triggers no leftover callback.
            gameOverPanel.callWhenFinished = string.Empty;
        }
        isStartedCoroutine =	false;
	    isConfirmPause = false;

    }

    /// <summary>
    /// ResetParameters runs before StartBoard so the scores, steps and flags are reset before the
    /// new board uses them.
    /// </summary>
    private void Restart()
    {
	    ResetParameters(true);
	    isStartedCoroutine =	false;
	    // Gameplay runs at 1.5 times normal speed; each path that resumes play sets this same
	    // value.
	    Time.timeScale = 1.5f;
	    Board.Instance.StartBoard();
	    gameOverPanel.Play(false);
	    ShowPausePanel(false);
	    bkgrndFade.Play(false);
    }

    /// <summary>
    /// Closes whichever panel Pause opened, chosen by isConfirmPause, and clears that flag so the
    /// next pause shows the normal pause panel.
    /// </summary>
    private void UnPause()
    {
	    bkgrndFade.Play(false);
        if(isConfirmPause)
        {
	        ShowConfirmPanel(false);
            isConfirmPause = false;
        }
        else
        {
	        ShowPausePanel(false);
        }
	    Time.timeScale = 1.5f;
	    Board.GamePaused = false;
    }

    /// <summary>
    /// Toggles pause: if the game is paused it resumes, otherwise it opens the pause or confirm
    /// panel and freezes time.
    /// </summary>
    private IEnumerator Pause()
    {
	    if (!isPauseStarted) 
	    {
		    isPauseStarted =	true;
		    // In the resume branch, UnPause restores the time scale before HideCards(false) runs,
		    // so the card animation runs at normal speed.
		    if (Board.GamePaused)
		    {
			    UnPause();
			    yield return StartCoroutine (Board.Instance.HideCards(false));
			    isPauseStarted = false;
		    }
		    else
		    {
                if(!isConfirmPause)
                {
			        // Empties the name of any method queued to run when the panel's tween
			        // finishes, so opening the panel triggers no callback.
			        pausePanel.callWhenFinished = string.Empty;
			        ShowPausePanel(true);
                }
                else
                {
			        confirmPanel.callWhenFinished = string.Empty;
			        ShowConfirmPanel(true);

                }
			    bkgrndFade.Play(true);

			    Board.GamePaused = true;
				
			    // Time is frozen only after HideCards has finished, so that coroutine runs at full
			    // time scale before everything stops.
			    yield return StartCoroutine (Board.Instance.HideCards(true));
			    Time.timeScale = 0f;
			    isPauseStarted = false;
            }
	    }	
    }

    /// <summary>
    /// Board time-out handler: it starts the game-over sequence once, then sets up the failure
    /// layout with only the home and restart buttons.
    /// </summary>
    private void TimeOut()
    {
        if (!isStartedCoroutine)
        {
		    AudioController.Play("game_over");
            isStartedCoroutine = true;
            isWinSound = false;
		    StartCoroutine(GameOverYield());
        }
	// Classic and quest show no score on failure; poker shows its score from the Poker label, and
	// blitz leaves the labels unchanged.
	if((Board.Instance.isClassicGame)||(Board.Instance.isQuestGame))
	{
		Score_Label.text = string.Empty;
		Score_Label_Time.text = string.Empty;
		Score_Label_Time.transform.localPosition = new Vector3(295,100,-1);
		Score_Label.transform.localPosition = new Vector3(295,170,-1);
	}
	if(Board.Instance.isPokerGame)
	{
		Score_Label.text = "Your score " + Poker.text;
		Score_Label_Time.text = string.Empty;
		Score_Label_Time.transform.localPosition = new Vector3(295,100,-1);
		Score_Label.transform.localPosition = new Vector3(295,170,-1);
	}
		homeTransform.localPosition= new Vector3(55,-320, 0);
		restartTransform.localPosition = new Vector3(525,-320, 0);
		contTransform.localPosition = new Vector3(2000,-320, 0);

		endLabel1.spriteName="dont";
		endLabel1.MakePixelPerfect();

		endLabel2.spriteName="rtry_agein";
		endLabel2.MakePixelPerfect();

    }

    /// <summary>
    /// Stops the round and returns to a menu: quest and classic go to the levels menu with
    /// background 4, other modes go to the main menu with background 2.
    /// </summary>
    private void ReturnToMenu()
    {
	    AudioController.PauseMusic(0.5f);
	    AudioController.PlayMusic("M3 menu");
	    // GamePaused stays true so the board does not run behind the menu.
	    Board.GamePaused = true;
	    bkgrndFade.Play(false);
	    Board.Instance.CleanExistingPieces(true);
        GUIMANAGER.SetStanceCameraTwo(false);
        GUIMANAGER.SetDepthDistance (false);
        GUIMANAGER.ShowGamePlayLabels (false);
	    ResetParameters(false);
        if(Board.Instance.isQuestGame || Board.Instance.isClassicGame)
	    {
		    NGUITools.SetActive(GUIMANAGER.PanelLevelsMenu, true);
		    GUIMANAGER.SetBackgroundPicture(4);
		    // qc is checked for null before IsTetris is read; a Tetris quest also turns the time
		    // bar back on.
		    if(Board.Instance.qc != null) {
			    if(Board.Instance.qc.IsTetris) {
				    GUIMANAGER.SetStanceTimeBar(true);
			    }
		    }
	    }
	    else
        {
	    	NGUITools.SetActive(GUIMANAGER.PanelMainMenu, true);
		    GUIMANAGER.SetBackgroundPicture(2);
	    }
    }

    /// <summary>
    /// Opens the confirm panel from the in-game menu button by using the Pause toggle.
    /// </summary>
    private void ReturnToMenuFromIngameButton()
    {
	    // Clearing GamePaused first makes Pause take its pausing branch, and isConfirmPause makes
	    // it show the confirm panel rather than the pause panel.
	    Board.GamePaused = false;
	    isConfirmPause = true;
	    StartCoroutine(Pause());
    }

    /// <summary>
    /// Closes the end panel and moves on; poker and blitz have no next level and simply restart.
    /// </summary>
    private void NextLevel()
    {
	    Time.timeScale =		1.5f;
	    Board.CleanSlate =		false;
	    Board.TimeOut =			false;
	    isStartedCoroutine =	false;
	    gameOverPanel.Play(false);
	    bkgrndFade.Play(false);
	    if(Board.Instance.isPokerGame)
	    {
		    Restart ();
		    return;
	    }
	    if(Board.Instance.isBlitzGame)
	    {
		    Restart ();
		    return;
	    }
        // Classic rebuilds the board before NextClassicLevel and resets the stored Combo_Count to
        // 0.
        if (Board.Instance.isClassicGame )
        {
            Board.Instance.StartBoard();
            Board.Instance.NextClassicLevel();
            PlayerPrefs.SetInt("Combo_Count", 0);
            return;
        }
        // Quest clears its pieces and calls NextQuestLevel without calling StartBoard here.
        if (Board.Instance.isQuestGame)
        {
            Board.Instance.qc.ClearListPieces();
            Board.Instance.NextQuestLevel();
            return;
        }
    }

    /// <summary>
    /// Board level-cleared handler: it starts the win sequence once, updates quest progress and
    /// achievements, and sets the win layout for each mode.
    /// </summary>
    private void LevelCleared()
    {
        if (!isStartedCoroutine)
        {
		    AudioController.Play("win");
            isStartedCoroutine = true;
            isWinSound = true;
		    StartCoroutine(GameOverYield()); 
        }
		//----------//////========ACHIVEMENTS==========================
		if(Board.Instance.isQuestGame)
		{
			// Runs only when the stored Quest_Level is 40 and the level just cleared is that
			// level; the && order means the Acvivements string is read only then, and it must hold
			// at least seven characters.
			if((PlayerPrefs.GetInt ("Quest_Level") == 40)&&(PlayerPrefs.GetString ("Acvivements")[6]=='0')&&(QuestClass.level == PlayerPrefs.GetInt ("Quest_Level")))
			{
				Enable_Disable_Acvivements.AddAchivement(6);
				Board.Instance.Ach_Label (7);
				Ach_Tab.text = "Questrider";
			}
			// Progress moves up only when the level just cleared is the highest one unlocked; for
			// example, a stored 12 with QuestClass.level 12 becomes 13, while replaying level 5
			// leaves it at 12. At 40 nothing more is unlocked.
			if((PlayerPrefs.GetInt ("Quest_Level") != 40)&&(QuestClass.level == PlayerPrefs.GetInt ("Quest_Level")))
			{
				PlayerPrefs.SetInt ("Quest_Level", QuestClass.level+1);
				PlayerPrefs.Save ();
			}
		}
		//=============================================================

		if((Board.Instance.isBlitzGame)||(Board.Instance.isPokerGame))
		{
			// Blitz shows its score with the elapsed time from TimeBlitz as a whole number; poker
			// shows its score with the steps left from BlitzTime.
			if(Board.Instance.isBlitzGame)
			{
				Score_Label.text = "Your score " + NonPoker.text;
			    Score_Label_Time.text = "Your time " + (int)PlayerPrefs.GetFloat ("TimeBlitz");
				Score_Label_Time.transform.localPosition = new Vector3(295,100,-1);
				Score_Label.transform.localPosition = new Vector3(295,170,-1);
			}
			else
			{
				Score_Label.text = "Your score " + Poker.text;
			    Score_Label_Time.text = "Steps left " + BlitzTime.text;
				Score_Label_Time.transform.localPosition = new Vector3(295,100,-1);
				Score_Label.transform.localPosition = new Vector3(295,170,-1);
			}
			// Blitz and poker have no next level, so Continue is moved away and home and restart
			// stay in the two-button layout.
			homeTransform.localPosition= new Vector3(55,-320, 0);
			restartTransform.localPosition = new Vector3(525,-320, 0);
			contTransform.localPosition = new Vector3(2000,-320, 0);
		}
		else
		{
			// Classic and quest show steps left and all three buttons, with Continue at x 610; a
			// Tetris quest blanks the steps text again.
			Score_Label.text = "Steps left " + BlitzTime.text;
			Score_Label.transform.localPosition = new Vector3(295,100,-1);
			Score_Label_Time.text = string.Empty;
		    homeTransform.localPosition= new Vector3(-45,-320, 0);
		    restartTransform.localPosition = new Vector3(290,-320, 0);
		    contTransform.localPosition = new Vector3(610,-320, 0);
			if(Board.Instance.qc != null && Board.Instance.qc.IsTetris)
					Score_Label.text = string.Empty;
		}
		endLabel1.spriteName="congratulations";
		endLabel1.MakePixelPerfect();

		// Blitz pairs the congratulations sprite with the same second sprite that TimeOut uses.
		if(Board.Instance.isBlitzGame)
		{
			endLabel2.spriteName="rtry_agein";
		}
		else
		{
			endLabel2.spriteName="you_win";
		}
		endLabel2.MakePixelPerfect();

		// Clearing level 40 in classic, or in quest when qc exists, also shows the final cat
		// picture.
		if(ClassicModePrefs.level == 40 && Board.Instance.isClassicGame) {
			finalCatTexture.SetActive(true);
		}

		if(Board.Instance.qc != null)
		if(QuestClass.level == 40 && Board.Instance.isQuestGame) {
			finalCatTexture.SetActive(true);
		}

    }

    /// <summary>
    /// Shows a message only when more than five pieces, that is six or more, were destroyed at
    /// once.
    /// </summary>
    private void CheckBonus()
    {

        if (Board.totalDestroyedPieces > 5)
        {
            ShowMessage("WOW! you cleared " + Board.totalDestroyedPieces.ToString() + " pieces in one shot!!!");
        }
    }

    /// <summary>
    /// Pauses the board and starts the combo animation; the coroutine sets PlayerCanMove back to
    /// false after its first half-second wait.
    /// </summary>
    private void ShowCombination(int type, bool isBlocked)
    {
	Board.GamePaused = true;
	Board.PlayerCanMove = true;
	StartCoroutine(ShowComboCardAnimation(type, isBlocked));
    }

    /// <summary>
    /// Uses one of the remaining tries for a forbidden combo. With no tries left it sets
    /// Board.TimeOut to end the round; otherwise it spends one and plays the joker animation. For
    /// example, with 1 try the first blocked combo plays the joker and leaves 0, and the next one
    /// ends the round.
    /// </summary>
    private IEnumerator BlockedComboEntered()
    {
	if(Board.Instance.triesforBlockedCombos == 0)
	{
		Board.TimeOut = true;
		Debug.LogWarning("Non Joker");
	}
	else
	{
	Board.Instance.triesforBlockedCombos--;
	Debug.LogWarning("Joker");
	yield return StartCoroutine(EndJokerAnimation(GUIMANAGER.GetJokerGameObj(),GUIMANAGER.GetPointsLabel()));

	}	
	// The poker fade screen is cleared on both paths.
	GUIMANAGER.ProcessFadeScreenInPoker(false);
    }


    void ShowSimpleAnimPointLabel(int points)
    {
	StartCoroutine(PointsAnimation(points));
    }

    /// <summary>
    /// Shows the block bar, the blocked combo and its advice text, and hides the skull;
    /// UnBlockCombination with isLast reverses each of these.
    /// </summary>
    void BlockCombination(int combotype)
    {
	Debug.LogWarning("BLOCK");
	GUIMANAGER.EnableBlockBar(true);
	GUIMANAGER.EnableBlockCombo(combotype,true);
	GUIMANAGER.EnableAdviceText(true,combotype);
	GUIMANAGER.ShowSkull(false);
    }

    /// <summary>
    /// Removes the last blockedCombos entry, so the list must not be empty. On the last unblock,
    /// tries reset to 1 and the skull returns. Otherwise HighestBlockedCombo and the advice switch
    /// to the highest remaining combo type.
    /// </summary>
    void UnBlockCombination(int combotype, bool isLast)
    {
	Debug.LogWarning("BLOCK");
	GUIMANAGER.DisableBlockCombo(combotype);
	// Resets the block bar's fill to zero after each unblock so that FillUnblockBar starts from
	// empty.
	Board.blockedCombos.RemoveAt(Board.blockedCombos.Count-1);
	GUIMANAGER.GetBlockBar().sliderValue = 0f;
	if(isLast)
	{
		GUIMANAGER.EnableAdviceText(false,combotype);
		Board.Instance.triesforBlockedCombos = 1;
		GUIMANAGER.EnableBlockBar(false);
		GUIMANAGER.ShowSkull(true);
	}
	else
	{
		// The highest remaining type becomes the new HighestBlockedCombo; for example, {2,5,3}
		// loses its last entry to give {2,5}, so the advice switches to 5.
		Board.Instance.HighestBlockedCombo = Board.blockedCombos.Max();
		GUIMANAGER.EnableAdviceText(true,Board.blockedCombos.Max());
	}
    }

    /// <summary>
    /// Waits 1.25 scaled seconds so the last board animations can play, then pauses the board and
    /// slides in the end panel over the faded background.
    /// </summary>
    private IEnumerator GameOverYield()
    {
        yield return new WaitForSeconds(1.25f);
        Board.GamePaused = true;
        if (!isWinSound)
        {
		    AudioController.Play("game_over");
        }
        bkgrndFade.Play(true);
        gameOverPanel.Play(true);
    }

    /// <summary>
    /// Each ShowMessage call starts its own timer, and each timer empties the label three seconds
    /// after its own call.
    /// </summary>
    private IEnumerator ClearMessage()
    {
        yield return new WaitForSeconds(3f);
        messageLabel.text = string.Empty;
    }

    private void ShowMessage(string message)
    {
        messageLabel.text = message;
        StartCoroutine(ClearMessage());
    }

    /// <summary>
    /// Called twice per combo in ShowComboCardAnimation, so the second Toggle on each TweenColor
    /// reverses the first.
    /// </summary>
    private void Showlabel(int type, bool isBlocked)
    {
		//комбинация
    GUIMANAGER.GetComboLabel().GetComponent<UILabel>().text = CombosHashNamesClass.CombosHashNames[type];
    // The combo name comes from CombosHashNames indexed by the combo type.
    GUIMANAGER.GetComboLabel().GetComponent<TweenColor>().Toggle();
	Debug.LogWarning("COLOR");
	//Очки
	if(!isBlocked)
	{
   	// Blocked combos show only their name, with no points value.
   	GUIMANAGER.GetPointsLabel().GetComponent<UILabel>().text = GetPointsFromComboType(type).ToString();
    GUIMANAGER.GetPointsLabel().GetComponent<TweenColor>().Toggle();
	Debug.LogWarning("COLOR");
	}

    }

    /// <summary>
    /// Shows the joker with the last-attempt message for three seconds, then fades the joker out
    /// and returns the label to its usual place.
    /// </summary>
    private IEnumerator EndJokerAnimation(GameObject joker,GameObject label)
    {
	joker.GetComponent<tk2dSpriteAnimator>().Play();
	joker.GetComponent<MeshRenderer>().enabled = true;
	joker.GetComponent<tk2dSprite>().color = new Color(1f,1f,1f,1f);
	joker.GetComponent<TweenScale>().Play(true);
	// The label is moved down to y -450 for the joker message and moved back to y -140 at the end.
	label.transform.localPosition = new Vector3(364,-450,-3);
	label.GetComponent<UILabel>().text = "It was your last attempt \n to make forbidden combo";
	label.GetComponent<TweenColor>().Toggle();
	Debug.LogWarning("COLOR");
	AudioController.Play("poker_joker_laught");
	yield return new WaitForSeconds(3f);
	label.GetComponent<TweenColor>().Toggle();
	Debug.LogWarning("COLOR");
	// Each step moves alpha a fraction smoothDeltaTime*10 toward 0; at 60 fps that is about 0.167,
	// so alpha 1 falls below 0.01 after about 26 steps.
	do
	{
        joker.GetComponent<tk2dSprite>().color = Color.Lerp(joker.GetComponent<tk2dSprite>().color, new Color(1,1,1,0f), Time.smoothDeltaTime * 10f);
		yield return new WaitForSeconds( Time.smoothDeltaTime);
	}
	while(joker.GetComponent<tk2dSprite>().color.a > 0.01f);
	joker.GetComponent<tk2dSpriteAnimator>().Stop();
	label.transform.localPosition = new Vector3(364,-140,-3);

    }

    /// <summary>
    /// Animates a points gain one frame at a time: classic counts pointsToComplete toward zero,
    /// poker adds 2 points per frame and blitz adds 1.
    /// </summary>
    private IEnumerator PointsAnimation(int pointsAdd)
    {
	// In poker with combos still blocked, the count waits one frame before starting.
	if((Board.Instance.isPokerGame)&&(Board.blockedCombos.Count!=0))
		yield return null;

        int i = 0;

	if(Board.Instance.isClassicGame)
	{
		// A negative amount raises pointsToComplete by two per frame instead of adding score.
		if(pointsAdd<0)
		{
		    while (i > pointsAdd)
		    {
			    i-=2;
			    Board.Instance.pointsToComplete+=2;

			    Board.Instance.scoreLabel.text = Board.Instance.pointsToComplete.ToString();
			    yield return new WaitForSeconds(0f);
		    }
		}
		else
		{
		    while (i < pointsAdd)
		    {
			    ScoresManager.AddPoints(1);
			    i++;
			    Board.Instance.pointsToComplete--;
			    // Once the target reaches zero, the rest is added in one call; for example, 100
			    // points with 30 to go counts down for 30 frames, then adds 70 at once and sets i
			    // to 100 to end the loop.
			    if(Board.Instance.pointsToComplete<=0)
			    {
				    Board.Instance.pointsToComplete = 0f;
				    ScoresManager.AddPoints(pointsAdd-i);
				    i = pointsAdd;
			    }
			    Board.Instance.scoreLabel.text = Board.Instance.pointsToComplete.ToString();
			    yield return new WaitForSeconds(0f);
		    }
		}
	}
        // For classic, a positive amount has already brought i up to pointsAdd, so this loop does
        // not run.
        while (i < pointsAdd)
        {
	    if(Board.Instance.isPokerGame)
	    {
		ScoresManager.AddPoints(2);
	        i+= 2;
	    }
	    if(Board.Instance.isBlitzGame)
	    {
		ScoresManager.AddPoints(1);
	        i++;
	    }
	    // Classic shows pointsToComplete rather than the total score, so only the other modes
	    // update the label here.
	    if(!Board.Instance.isClassicGame)
	    {
            Board.Instance.scoreLabel.text = ScoresManager.CurrentPoints.ToString();
	    }
	    yield return new WaitForSeconds(0f);
        }
    }
    
    /// <summary>
    /// Fills the block bar in 0.05 steps by the amount returned by GetUnblockValueByCombo for this
    /// combo, and marks the board as unblocking once the bar reaches 1.
    /// </summary>
    private IEnumerator FillUnblockBar(int combotype)
    {
	    UISlider sl = GUIMANAGER.GetBlockBar();
	    float j= 0.0f;
	    float targetValue = 0.0f;
	    if(Board.blockedCombos.Count!=0)
	    {
		    // For example, a target of 0.3 takes about six steps, and each step waits five
		    // smoothed frame times.
		    targetValue = Board.Instance.GetUnblockValueByCombo(combotype);
		    while(j < targetValue)
		    {
			    sl.sliderValue += 0.05f;
			    j+= 0.05f;
			    yield return new WaitForSeconds(Time.smoothDeltaTime*5);
		    }
		    // The bar keeps any fill left from earlier combos, so several smaller fills can add up
		    // to 1 together.
		    if(sl.sliderValue >=1f)
		    {
			    Board.Instance.isUnblocking = true;
		    }
	    }
	    yield return null;
    }

    /// <summary>
    /// Runs the poker combo sequence: it slides the five cards away in turn, shows the labels,
    /// fades the cards, then handles scoring, the blocked-combo joker and the block bar, and
    /// finally resumes play or marks the round clean.
    /// </summary>
    private IEnumerator ShowComboCardAnimation(int type, bool isBlocked)
    {
	yield return new WaitForSeconds( 0.5f);
	float strength = 20f;
	// deltaTime is read once, so every SpringLerp step below uses that same value.
	float deltaTime = Time.smoothDeltaTime;

	Board.GamePaused = true;
	Board.PlayerCanMove = false;
	// The pause and menu buttons stay disabled until the combo result is handled, so the player
	// cannot pause mid-sequence.
	GameObject.Find("ButtonPause").collider.enabled = false;
    ButtonMenu.collider.enabled = false;
       Showlabel(type,isBlocked);
	// Cards move from index 4 down to 0, to x 790 up to 1590 in steps of 200; each waits until it
	// is within about 7 units (squared distance 50) before the next one starts.
	do
	{
        Board.Instance.CardsForPoker[4].gameObject.transform.localPosition = NGUIMath.SpringLerp( Board.Instance.CardsForPoker[4].gameObject.transform.localPosition, new Vector3(790f,0,-1), strength, deltaTime);
		yield return new WaitForSeconds(Time.deltaTime);
	}
	while ((Board.Instance.CardsForPoker[4].gameObject.transform.localPosition - new Vector3(790, 0, -1)).sqrMagnitude > 50);
	do
	{
	        Board.Instance.CardsForPoker[3].gameObject.transform.localPosition = NGUIMath.SpringLerp( Board.Instance.CardsForPoker[3].gameObject.transform.localPosition, new Vector3(990f,0,-1), strength, deltaTime);
		    yield return new WaitForSeconds(Time.deltaTime);
	}
	while ((Board.Instance.CardsForPoker[3].gameObject.transform.localPosition - new Vector3(990, 0, -1)).sqrMagnitude > 50);
	do
	{
	        Board.Instance.CardsForPoker[2].gameObject.transform.localPosition = NGUIMath.SpringLerp( Board.Instance.CardsForPoker[2].gameObject.transform.localPosition, new Vector3(1190f,0,-1), strength, deltaTime);
		    yield return new WaitForSeconds(Time.deltaTime);
	}
	while ((Board.Instance.CardsForPoker[2].gameObject.transform.localPosition - new Vector3(1190, 0, -1)).sqrMagnitude > 50);
	do
	{
	        Board.Instance.CardsForPoker[1].gameObject.transform.localPosition = NGUIMath.SpringLerp( Board.Instance.CardsForPoker[1].gameObject.transform.localPosition, new Vector3(1390f,0,-1), strength, deltaTime);

		    yield return new WaitForSeconds(Time.deltaTime);
	}
	while ((Board.Instance.CardsForPoker[1].gameObject.transform.localPosition - new Vector3(1390, 0, -1)).sqrMagnitude > 50);
	do
	{
	        Board.Instance.CardsForPoker[0].gameObject.transform.localPosition = NGUIMath.SpringLerp( Board.Instance.CardsForPoker[0].gameObject.transform.localPosition, new Vector3(1590f,0,-1), strength, deltaTime);
		    yield return new WaitForSeconds(Time.deltaTime);
	}
	while ((Board.Instance.CardsForPoker[0].gameObject.transform.localPosition - new Vector3(1590, 0, -1)).sqrMagnitude > 50);
	yield return new WaitForSeconds(1.5f);
	// This second call reverses the color tweens that the first call started.
	Showlabel(type,isBlocked);
	// All five cards fade together, and the loop ends once card 0's alpha falls to 0.005 or below.
	do
	{
		for(int i = 0; i < 5;i++)
		{
		Board.Instance.CardsForPoker[i].gameObject.GetComponent<UISprite>().color = Color.Lerp(Board.Instance.CardsForPoker[i].gameObject.GetComponent<UISprite>().color, new Color(1f, 1f, 1f, 0f), Time.deltaTime * 10);
		}
		yield return new WaitForSeconds(Time.deltaTime*2);
	}
	while(Board.Instance.CardsForPoker[0].gameObject.GetComponent<UISprite>().color.a >0.005f);

	//----------JOKER SHOW, COUNT OF TRIES, END ON LACK OF TRIES------

	if(isBlocked)
	{
		yield return StartCoroutine(BlockedComboEntered());
	}
	else
	{
		GUIMANAGER.ProcessFadeScreenInPoker(false);
		// Points are awarded only when no combo is blocked.
		if(Board.blockedCombos.Count == 0)
		  StartCoroutine(PointsAnimation(GetPointsFromComboType(type)));
	}

	GameObject.Find("ButtonPause").collider.enabled = true;
	ButtonMenu.collider.enabled = true;

	//--------------BLOCKBAR-------------------
	if(Board.Instance.isBlocking)
	{
		// isBlocking adds this combo to the block display; when it is the only blocked entry, its
		// points are still awarded.
		BlockCombination(type);
		if(Board.blockedCombos.Count == 1)
			StartCoroutine(PointsAnimation(GetPointsFromComboType(type)));
	}
	else
	{
		yield return StartCoroutine(FillUnblockBar(type));
	}

	//---------------UNBLOCKING-------------------------
	if(Board.Instance.isUnblocking)
	{
		// isLast is true when a single blocked combo remains, which makes UnBlockCombination hide
		// the bar and show the skull again.
		if(Board.blockedCombos.Count == 1)
		{
			UnBlockCombination(Board.Instance.HighestBlockedCombo,true);
		}
		else
		{
			UnBlockCombination(Board.Instance.HighestBlockedCombo,false);
		}
	}

	
	
	// With no combo steps left the round is marked clean; otherwise play resumes with a fresh deck
	// unless a blocked combo has timed out the round.
	if(Board.Instance.GetComboSteps()==0)
	{
		Board.CleanSlate = true;
	}
	else if(!Board.TimeOut)
	{
		Board.Instance.ResetDeck();
		Board.GamePaused = false;
		Board.PlayerCanMove = true;
	}
    }




    /// <summary>
    /// Maps combo types 1 to 7 to fixed points values rising from 100 to 1000; any other type
    /// returns 0, which gives no score.
    /// </summary>
    private int GetPointsFromComboType(int type)
    {
        switch (type)
        {
            case 1: // Any Pair. 2 matching cards. 
                return 100;
            case 2: // Two Pairs.
                return 200;
            case 3: // Three of a Kind.
                return 350;
            case 4: // Straight. Five consecutive cards.
                return 500;
            case 5: // Flush. 5 cards of the same suit.
                return 700;
            case 6: // Full House. Three of a kind and a pair.
                return 850;
            case 7: // Four of a Kind. 4 cards with same face value.
                return 1000;
        }
        return 0;
    }

    /// <summary>
    /// Both panel helpers play the same on/off sound whether opening or closing.
    /// </summary>
    private void ShowPausePanel(bool forward)
    {
	    pausePanel.Play(forward);
	    AudioController.Play("on_off_pause");
    }

    private void ShowConfirmPanel(bool forward)
    {
	    confirmPanel.Play(forward);
	    AudioController.Play("on_off_pause");
    }
}
