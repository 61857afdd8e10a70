/*
 * Loads one level's quest goals from a JSON text resource, builds the on-screen requirement rows,
 * and tracks progress as the game reports collected pieces or matches. The constructor reads every
 * flag and count and then calls ShowRequirementsUI. DecreaseCountType and CurrentMatchesTetris
 * update progress and set Board.CleanSlate when the goal is met. Piece counts and their labels
 * share one sorted order, so a label's index equals its key's index.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;


public class QuestClass {
	/// <summary>
	/// Selects the asset Levels/&lt;level&gt; that a quest reads; changing it affects only quests
	/// constructed afterwards.
	/// </summary>
	public static int level = 5;	

	UILabel taskLabel; //Label in main scene

	int steps;
	bool isCollect = false;


	/// <summary>
	/// Maps piece type to remaining count, sorted by type so positions match the label rows and the
	/// balance slots.
	/// </summary>
	SortedList<int, int> collectPieces;
	int collect1, collect2;//for balance
	List<UILabel> collectPiecesLabels;
	
	int specialPieceCount;

	bool isUnblockTile;
	int levelnumberUnblockTile;

	bool isAlchemy;

	bool isTetris;
	int matchcount;
	int targetcount;

	bool isBalance;

	GUIManagerClass GUIMANAGER;


	public QuestClass(){		
		// Must come first: the task label and the requirement rows are taken from this manager's
		// QuestGUI array.
		GUIMANAGER = GameObject.Find ("GUIManager").GetComponent<GUIManagerClass> ();
		taskLabel = GUIMANAGER.QuestGUI[2].GetComponent<UILabel>();	
		taskLabel.text = string.Empty;

		collectPieces = new SortedList<int,int>();
		ClearListPieces();

		isCollect = isUnblockTile = isAlchemy = isTetris = isBalance = false;
		
		TextAsset jsonObj = (TextAsset)Resources.Load ("Levels/" + level.ToString());
		var jsonNode = JSON.Parse (jsonObj.text);		
		
		steps = jsonNode ["steps"].AsInt;

		isCollect = jsonNode ["isCollect"].AsBool;		
		specialPieceCount = jsonNode ["specialCount"].AsInt;
	
		isUnblockTile = jsonNode ["isUnblock"].AsBool;
		levelnumberUnblockTile = jsonNode ["UnblockLevel"].AsInt;

		isAlchemy = jsonNode ["isAlchemy"].AsBool;


		isTetris = jsonNode ["isTetris"].AsBool;
		matchcount = jsonNode ["matchcount"].AsInt;
		// The JSON matchcount is the target; the running count starts at zero.
		targetcount = matchcount;
		matchcount = 0;

		isBalance = jsonNode ["isBalance"].AsBool;


		foreach(JSONNode piece in jsonNode["Pieces"].Childs){
			// Add throws if the JSON lists the same type twice.
			collectPieces.Add(piece ["type"].AsInt, piece ["count"].AsInt);			
		}

		
		ShowRequirementsUI();


	}

	


	/// <summary>
	/// Hides each label's row object and empties the list; the first call, from the constructor,
	/// only creates the list. Counts in collectPieces are left unchanged.
	/// </summary>
	public void ClearListPieces(){
		if(collectPiecesLabels != null){
			collectPiecesLabels.ForEach(obj => {
				obj.transform.parent.gameObject.SetActive(false);						
			});		
			
			collectPiecesLabels.Clear();
		}else{			
			collectPiecesLabels = new List<UILabel>();
		}


	}


	
	public bool IsBalance{
		get{return isBalance;}
	}

	public bool IsTetris{
		get{return isTetris;}
	}


	public bool GetisAlchemy(){
		return isAlchemy;
	}

	public int GetSpecialCount(){
		return specialPieceCount;
	}

	public int GetStepsForLevel(){
		return steps;
	}

	public int GetLevelNumberForUnblockTileMode(){
		return levelnumberUnblockTile;
	}

	public bool GetisUnblock(){
		return isUnblockTile;
	}


	//if show collect remained pieces's text on screen
	public bool GetisCollecting(){
		return isCollect;
	}
	
	public int GetNumberofPieces(int t){
		return collectPieces[t];
	}

	public void ShowRequirementsUI(){

		int i=0;
		foreach (KeyValuePair<int, int> item in collectPieces) {			

			GameObject label = Object.Instantiate(GUIMANAGER.QuestGUI[1]) as GameObject;
			label.transform.parent = GUIMANAGER.QuestGUI[1].transform.parent;
			// Rows stack downward 120 units apart from y 301, so the third row (i = 2) sits at y
			// 61.
			label.transform.localPosition = new Vector3(-855, 301 - i*120, -1);
			label.transform.localScale = new Vector3(1f,1f,1f);
			label.name = "CollectPiece_" + i.ToString();
			NGUITools.SetActive(label, true);			

			UILabel l =		label.transform.GetChild(0).GetComponent<UILabel>();		
			UISprite s =	label.transform.GetChild(1).GetComponent<UISprite>();

			
			switch(item.Key){
			case 1:				
				s.spriteName = "_q";				
				break;
			case 2:				
				s.spriteName = "_j";				
				break;
			case 3:				
				s.spriteName = "_dragon";				
				break;
			case 4:				
				s.spriteName = "_t";				
				break;
			case 5:				
				s.spriteName = "_k";				
				break;
			case 6:				
				s.spriteName = "_castle";				
				break;
			case 7:				
				s.spriteName = "_10";				
				break;		
			}

			s.MakePixelPerfect();	
			s.transform.localScale *= .6f;
			l.text = "x " + item.Value;

			i++;
			collectPiecesLabels.Add(l);
		}

		// Balance mode reads Keys[1], so it needs at least two piece types; slot 4 shows the
		// second type and slot 5 the first.
		if (isBalance) {
			GUIMANAGER.QuestGUI [4].GetComponent<UISprite> ().spriteName = GetNameSprite (collectPieces.Keys [1]);
			GUIMANAGER.QuestGUI [4].GetComponent<UISprite> ().MakePixelPerfect ();
			GUIMANAGER.QuestGUI [4].GetComponent<UISprite> ().transform.localScale *= .6f;

			GUIMANAGER.QuestGUI [5].GetComponent<UISprite> ().spriteName = GetNameSprite (collectPieces.Keys [0]);
			GUIMANAGER.QuestGUI [5].GetComponent<UISprite> ().MakePixelPerfect ();
			GUIMANAGER.QuestGUI [5].GetComponent<UISprite> ().transform.localScale *= .6f;

			collect1 = collectPieces.Values [0];
			collect2 = collectPieces.Values [1];

			GUIMANAGER.QuestGUI [6].GetComponent<UILabel> ().text = "0";
			GUIMANAGER.QuestGUI [7].GetComponent<UILabel> ().text = "0";
		}


		if(isCollect){
			// Each enabled mode appends its own line, so several modes stack in one label.
			taskLabel.text += "Collect listed \n pieces\n";
		}
		if(isUnblockTile){
			taskLabel.text += "Destroy blocking \n pieces \n";
		}
		
		if(isAlchemy){
			taskLabel.text += "Turn the grid \n into black \n";
		}

		if(isTetris){
			taskLabel.text += "Collect cards \n till the grid \n fills up! \n";
		}
		if (isBalance) {
			taskLabel.text += "Collect listed \n cards \n  but keep balance \n";
		}


	}

	public void DecreaseCountType(int type, int val){

		if (!collectPieces.ContainsKey (type)) {
			return;		
		}

		collectPieces [type] -= val;


		// Counts clamp at zero: 3 remaining minus 5 gives -2, stored as 0. The win flag is set
		// only when every type is at zero and the level is not an unblock level.
		if(collectPieces[type] <=0){

			collectPieces[type] = 0;

			if(isCompleted() && !GetisUnblock()){
				Board.CleanSlate = true;
			}

		}

		RefreshUILabelCollectPiece (type);


	}


	public int GetMultiplierValue(){
		
		// Remaining count of the first sorted type minus that of the second: 5 and 2 give 3, and
		// the result is negative when the second is larger.
		return collectPieces[collectPieces.Keys[0]] - collectPieces[collectPieces.Keys[1]];
	}


	void RefreshUILabelCollectPiece(int type){
		collectPiecesLabels[collectPieces.IndexOfKey(type)].text = "x " + collectPieces[type];	

		if (isBalance) {
			// Slot 6 shows how many of the second type were collected and slot 7 the first:
			// starting at 10 with 7 left shows 3.
			if(collectPieces.IndexOfKey(type) == 1){
				GUIMANAGER.QuestGUI [6].GetComponent<UILabel> ().text = (collect2 - collectPieces [type]).ToString();
			}else{
				GUIMANAGER.QuestGUI [7].GetComponent<UILabel> ().text = (collect1 - collectPieces [type]).ToString();

			}
		}

	}


	public int CurrentMatchesTetris{
		get{return matchcount;}
		set {matchcount = value;
			// Reaching the target ends the level; with a target of 0, any non-negative assignment
			// ends it.
			if(matchcount >= targetcount){
				Board.CleanSlate = true;
			}
		}
	}


	public int GetMatchTargetTetris(){
		return targetcount;
	}


	public bool isCompleted(){

		int i = 0;

		foreach (int num in collectPieces.Values) {
			if(num == 0){
				i++;
			}			
		}

		// An empty piece list counts as completed, since zero matches zero.
		if (i == collectPieces.Count) {
			return true;
		}

		return false;
	}

	string GetNameSprite(int key){
	
			switch(key){
			case 1:				
				return "_q";				
			
			case 2:				
				return "_j";				
				
			case 3:				
				return "_dragon";				
			
			case 4:				
				return "_t";				
			
			case 5:				
				return "_k";				
	
			case 6:				
				return "_castle";				
				
			case 7:				
				return "_10";				
			default: return string.Empty;
		}

	}



		
}
