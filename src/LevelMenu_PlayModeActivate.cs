/*
 * Handles a click on one of four play-mode buttons, chosen by this object's name. Each choice sets
 * exactly one of Board's four mode flags, hides the parent window, toggles the fade and sets the
 * background. Classic and Quest then show the level panel with levels unlocked up to the saved
 * progress.
 */
using UnityEngine;

public class LevelMenu_PlayModeActivate : MonoBehaviour 
{
	public GameObject PanelAllLevels;
	public GameObject go;
	public Transform Lvls_1_20;
	public Transform Lvls_21_40;
	
	/// <summary>
	/// Locks all forty level buttons. It expects each container to have at least 20 children, each
	/// with a Z sprite child that is shown while the button is disabled.
	/// </summary>
	void LockLevels()
	{
		for (int i=0; i<20; i++)
		{
			Lvls_1_20.transform.GetChild(i).transform.FindChild("Z").GetComponent<UISprite>().enabled = true;
			Lvls_1_20.transform.GetChild(i).GetComponent<UIButton>().isEnabled = false;
		}		
		
		for (int i=0; i<20; i++)
		{
			Lvls_21_40.transform.GetChild(i).transform.FindChild("Z").GetComponent<UISprite>().enabled = true;
			Lvls_21_40.transform.GetChild(i).GetComponent<UIButton>().isEnabled = false;
		}
	}
	
	/// <summary>
	/// Unlocks levels 1 to lastCompletedLevel across both containers. For 25, the first loop
	/// unlocks children 0 to 19 and stops at i = 20, and the second unlocks children 0 to 4 of
	/// Lvls_21_40. For 0, nothing is unlocked.
	/// </summary>
	void ProcessLevels(int lastCompletedLevel)
	{
		for (int i=1; i<=lastCompletedLevel; i++)
		{
			Lvls_1_20.transform.GetChild(i-1).transform.FindChild("Z").GetComponent<UISprite>().enabled = false;
			Lvls_1_20.transform.GetChild(i-1).GetComponent<UIButton>().isEnabled = true;
			if (i >= 20)
				break;
		}
		
		for (int i=21; i<=lastCompletedLevel; i++)
		{
			Lvls_21_40.transform.GetChild(i-21).transform.FindChild("Z").GetComponent<UISprite>().enabled = false;
			Lvls_21_40.transform.GetChild(i-21).GetComponent<UIButton>().isEnabled = true;
		}
	}
	
	void DisablePlayMode()
	{
		switch (gameObject.name)
		{
			case "Btn_Classic":
				HideThisWindow(true);
				LockLevels();
				// GUIManagerClass saves level 1 on the first start, so a new player can open the first level.
				ProcessLevels(PlayerPrefs.GetInt("Classic_Level"));	
				
				Board.Instance.isBlitzGame 	= false;
				Board.Instance.isPokerGame 	= false;
				Board.Instance.isClassicGame 	= true;
				Board.Instance.isQuestGame 	= false;
				break;
			
			case "Btn_Quest":
				HideThisWindow(true);
				LockLevels();
				ProcessLevels(PlayerPrefs.GetInt("Quest_Level"));
					
				Board.Instance.isBlitzGame = false;
				Board.Instance.isPokerGame = false;
				Board.Instance.isClassicGame = false;
				Board.Instance.isQuestGame = true;
				break;
			
			case "Btn_Blitz":
				HideThisWindow(false);
					
				Board.Instance.isBlitzGame = true;
				Board.Instance.isPokerGame = false;
				Board.Instance.isClassicGame = false;
				Board.Instance.isQuestGame = false;
				// Blitz and Poker skip the level panel and start the board at once by message,
				// instead of waiting for a level button.
				GameObject.Find("BoardManager").SendMessage("StartBoard");
				break;
				
			case "Btn_Poker":
				HideThisWindow(false);
					
				Board.Instance.isPokerGame = true;
				Board.Instance.isBlitzGame = false;
				Board.Instance.isClassicGame = false;
				Board.Instance.isQuestGame = false;
				GameObject.Find("BoardManager").SendMessage("StartBoard");
				break;
		}
	}
	
	void HideThisWindow(bool bringLevelsPanel)
	{
		transform.parent.gameObject.SetActive(false);
		if (bringLevelsPanel)
		{
			PanelAllLevels.transform.localPosition = new Vector3(PanelAllLevels.transform.localPosition.x, PanelAllLevels.transform.localPosition.y, 0);
			NGUITools.SetActive(PanelAllLevels, true);
		}
		GameObject.Find("Fade").GetComponent<TweenAlpha>().Toggle();
		GameObject.Find("GUIManager").GetComponent<GUIManagerClass>().SetBackgroundPicture(4);
	}
}
