using UnityEngine;

/// <summary>
/// Achievement flags are the characters of PlayerPrefs "Acvivements", '1' for earned.
/// </summary>
public static class Enable_Disable_Acvivements
{
	public static void AddAchivement(int n)
	{
		char[] flags = PlayerPrefs.GetString("Acvivements").ToCharArray();
		flags[n] = '1';
		PlayerPrefs.SetString("Acvivements", new string(flags));
		PlayerPrefs.Save();
	}
}
