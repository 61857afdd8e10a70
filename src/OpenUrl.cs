/*
 * On click, logs a warning and opens a fixed web page.
 */
using UnityEngine;

public class OpenUrl : MonoBehaviour {
	void OnClick(){		
		Debug.LogWarning ("Open");
		Application.OpenURL ("http://unity3d.ru/distribution/viewtopic.php?f=20&p=51314");
	}
}
