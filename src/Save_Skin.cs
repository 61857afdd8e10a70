/*
 * Saves this object's name, converted to an integer, as the skin preference.
 */
using UnityEngine;

public class Save_Skin : MonoBehaviour {
	
	void OnClick(){
		PlayerPrefs.SetInt("Skin", System.Convert.ToInt32(gameObject.name));
		PlayerPrefs.Save();		
	}
}
