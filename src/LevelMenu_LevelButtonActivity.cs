/*
 * Starts the level whose number is this button's object name, storing it as the quest or classic
 * level, then hides the menu three parents up and toggles the fade.
 */
using UnityEngine;

public class LevelMenu_LevelButtonActivity : MonoBehaviour 
{
	void StartLevel()
	{
		int level = int.Parse(gameObject.name);
		
		if (Board.Instance.isQuestGame)
		{
			QuestClass.level = level;
			Board.Instance.StartBoard();
		}
		
		if (Board.Instance.isClassicGame)
		{
			ClassicModePrefs.level = level;
			Board.Instance.StartBoard();
		}
		
		DisableMenu();	
	}
	
	void DisableMenu()
	{
		NGUITools.SetActive(transform.parent.parent.parent.gameObject, false);
		GameObject.Find("Fade").GetComponent<TweenAlpha>().Toggle();
	}
}
