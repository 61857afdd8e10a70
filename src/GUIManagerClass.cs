/*
 * Board calls these switches from StartBoard and EndHand, and the getters hand poker objects to
 * the code that animates them. The only state kept is the wired references and the PlayerPrefs
 * defaults set on Awake.
 */
using UnityEngine;

/// <summary>
/// Turns the scene's menu, game and poker parts on and off; every part is wired by the scene.
/// </summary>
public class GUIManagerClass : MonoBehaviour
{
	/// <summary>
	/// Scene fills slots 1, 2 and 4 to 7.
	/// </summary>
	public GameObject[] QuestGUI;
	public GameObject PanelLevelsMenu;
	public GameObject PanelMainMenu;
	public UISprite Background;

	public GameObject CameraTwo;
	public GameObject DepthDistance;
	public GameObject GamePlayLabels;
	public GameObject TimeBar;
	public GameObject CombosInfo;

	public GameObject Joker;
	public GameObject PointsLabel;
	public GameObject ComboLabel;
	public UISlider BlockBar;
	public GameObject[] BlockCombos;
	public UILabel AdviceLabel;
	public GameObject Skull;
	public GameObject PokerFade;

	/// <summary>
	/// A new player starts with level 1 open in both modes and no achievements.
	/// </summary>
	void Awake()
	{
		if (!PlayerPrefs.HasKey("Classic_Level"))
			PlayerPrefs.SetInt("Classic_Level", 1);
		if (!PlayerPrefs.HasKey("Quest_Level"))
			PlayerPrefs.SetInt("Quest_Level", 1);
		if (!PlayerPrefs.HasKey("Acvivements"))
			PlayerPrefs.SetString("Acvivements", "0000000");
		PlayerPrefs.Save();
	}

	public void SetBackgroundPicture(int n)
	{
		Background.spriteName = "background_" + n;
	}

	public void EnableCombosInfo(bool on) { NGUITools.SetActive(CombosInfo, on); }
	public void SetStanceCameraTwo(bool on) { NGUITools.SetActive(CameraTwo, on); }
	public void SetDepthDistance(bool on) { NGUITools.SetActive(DepthDistance, on); }
	public void ShowGamePlayLabels(bool on) { NGUITools.SetActive(GamePlayLabels, on); }
	public void SetStanceTimeBar(bool on) { NGUITools.SetActive(TimeBar, on); }

	public GameObject GetJokerGameObj() { return Joker; }
	public GameObject GetPointsLabel() { return PointsLabel; }
	public GameObject GetComboLabel() { return ComboLabel; }
	public UISlider GetBlockBar() { return BlockBar; }

	public void ProcessFadeScreenInPoker(bool on) { NGUITools.SetActive(PokerFade, on); }
	public void EnableBlockBar(bool on) { NGUITools.SetActive(BlockBar.gameObject, on); }
	/// <summary>
	/// BlockCombos holds eight objects, one per combo type 0 to 7.
	/// </summary>
	public void EnableBlockCombo(int type, bool on) { NGUITools.SetActive(BlockCombos[type], on); }
	public void DisableBlockCombo(int type) { EnableBlockCombo(type, false); }
	public void ShowSkull(bool on) { NGUITools.SetActive(Skull, on); }

	public void EnableAdviceText(bool on, int type)
	{
		// The type indexes the combo names: 2 gives "Don't make Two Pairs". The text is set even
		// when the label is being hidden.
		AdviceLabel.text = "Don't make " + CombosHashNamesClass.CombosHashNames[type];
		NGUITools.SetActive(AdviceLabel.gameObject, on);
	}
}
