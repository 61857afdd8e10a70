/*
 * Logs a warning each time this object receives an NGUI click.
 */
using UnityEngine;
using LitJson;

public class GetPieceType : MonoBehaviour 
{
	void OnClick()
	{
		Debug.LogWarning("CLICK");
	}
}
