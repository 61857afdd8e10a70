/*
 * On click, scrolls the DragPanelLevels panel by 1.75: negative when this object is named
 * ButtonLeft, positive for any other name.
 */
using UnityEngine;

public class LevelMenu_ArrowButton : MonoBehaviour 
{
	float speed;
	
	void OnClick()
	{
		speed = 1.75f;		
		if (string.Compare(gameObject.name, "ButtonLeft") == 0)
		{
			GameObject.Find("DragPanelLevels").GetComponent<UIDraggablePanel>().Scroll(-speed);
		}
		else
		{
			GameObject.Find("DragPanelLevels").GetComponent<UIDraggablePanel>().Scroll(speed);
		}
	}
}
