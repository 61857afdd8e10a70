/*
 * Pauses the board and shows one of four tutorial prefabs as an overlay, and Back reverses it.
 * ShowTutorial keeps the instance in screen and points its ButtonBack child at this object, so
 * that button messages this component. Each call toggles the shared fade tween once.
 */
using UnityEngine;

public class GameTutorial : MonoBehaviour 
{
	TweenAlpha fade;
	GameObject screen;
	public GameObject classic;
	public GameObject quest;
	public GameObject poker;
	public GameObject blitz;
	public Transform parentTransform;
	
	void Awake()
	{
		fade = GameObject.Find("_BkFade_All").GetComponent<TweenAlpha>();
	}
	
	/// <summary>
	/// Undoes ShowTutorial: toggles the fade back, resumes play and hides and destroys the overlay.
	/// </summary>
	public void Back()
	{
		fade.Toggle();
		Board.GamePaused = false;
		NGUITools.SetActive(screen, false);
		Destroy(screen);
		if (Board.Instance.isPokerGame)
			Board.Instance.GUIMANAGER.EnableCombosInfo(true);
	}
	
	public void ShowTutorial(int type)
	{
		Board.GamePaused = true;	
		fade.Toggle();
		screen = null;
		// Only types 1 to 4 choose a prefab; any other value leaves screen null for the lines
		// below.
		switch (type) 
		{
		case 1:
			screen = Instantiate(blitz) as GameObject;
			break;
		case 2:
			screen = Instantiate(poker) as GameObject;
			Board.Instance.GUIMANAGER.EnableCombosInfo(false);
			break;
		case 3:
			screen = Instantiate(classic) as GameObject;
			break;
		case 4:
			screen = Instantiate(quest) as GameObject;
			break;
		}
		
		screen.transform.parent = parentTransform;
		screen.transform.localPosition = new Vector3(0f, -52f, 0f);
		screen.transform.localScale = new Vector3(1f, 1f, 1f);
		screen.transform.FindChild("ButtonBack").GetComponent<UIButtonMessage>().target = gameObject;
	}
}
