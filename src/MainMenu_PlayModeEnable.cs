/*
 * Opens the level chooser: hides this object's parent, moves the chooser panel to z 0 and shows
 * it, toggles the fade tween, and selects background 2, mirroring the back button.
 */
using UnityEngine;

public class MainMenu_PlayModeEnable : MonoBehaviour
{
		public GameObject PanelLevelChooser;
		private void EnablePlayMode()
		{
				transform.parent.gameObject.SetActive(false);
				PanelLevelChooser.transform.localPosition = new Vector3(PanelLevelChooser.transform.localPosition.x, PanelLevelChooser.transform.localPosition.y, 0f);
				NGUITools.SetActive(PanelLevelChooser, true);
				GameObject.Find("Fade").GetComponent<TweenAlpha>().Toggle();
				GameObject.Find("GUIManager").GetComponent<GUIManagerClass>().SetBackgroundPicture(2);
		}
}
