/*
 * Returns from the level chooser to the main menu: hides this object's parent, moves the main menu
 * panel to z 0 and shows it, toggles the fade tween, and selects background 1.
 */
using UnityEngine;

public class MainMenu_PlayModeBackButton : MonoBehaviour
{
		public GameObject PanelMainMenu;
		private void DisablePlayMode()
		{
				transform.parent.gameObject.SetActive(false);
				PanelMainMenu.transform.localPosition = new Vector3(PanelMainMenu.transform.localPosition.x, PanelMainMenu.transform.localPosition.y, 0f);
				NGUITools.SetActive(PanelMainMenu, true);
				GameObject.Find("Fade").GetComponent<TweenAlpha>().Toggle();	
				GameObject.Find("GUIManager").GetComponent<GUIManagerClass>().SetBackgroundPicture(1);

		}
}
