/*
 * Runs the menu by showing the main or level-select panel and marking each level button with stars
 * or a locked look. It starts the game scene after saving the chosen level. Progress passes to and
 * from GameManager through PlayerPrefs keys such as LevelCurrent, LevelEnded, "lvl" plus a number,
 * and param_level.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuManager : MonoBehaviour {
	public RectTransform MainMenu;
	public RectTransform LevelMenu;

	public Sprite blocked;
	public Sprite[] star;
	public GameObject[] lvlButton;
	
	public GameObject textLoading;


	[System.Serializable]
	public struct PlayerData{
		public int LevelCurrent;
		public int LevelEnded;
		/// <summary>
		/// LevelMax is not read from PlayerPrefs, so its Inspector value caps both LoadLevel and
		/// UpdateStars.
		/// </summary>
		public int LevelMax;
		public int Score;
		public int GAMEMODE;
	}
	public PlayerData playerInfo;
	
	
	void Start () {
		// hide Level panel
		HidePanel(LevelMenu);

		
		if ( PlayerPrefs.HasKey("param_level") && (PlayerPrefs.GetInt("param_level") == 1) ) {
			// show Level panel
			ShowPanel(LevelMenu);
			HidePanel(MainMenu);
			
			
			// Clearing the flag means the level panel opens only once per request.
			PlayerPrefs.SetInt("param_level", 0);
		}
		
		
		// update stars on level buttons
		LoadPlayerData();
		UpdateStars(lvlButton.Length);
	}
	
	void LoadPlayerData(){
		if( PlayerPrefs.HasKey("LevelCurrent") ) {
			playerInfo.LevelCurrent = PlayerPrefs.GetInt("LevelCurrent");
		}
		if( PlayerPrefs.HasKey("LevelEnded") ) {
			playerInfo.LevelEnded = PlayerPrefs.GetInt("LevelEnded");
		}
		if( PlayerPrefs.HasKey("Score") ){
			playerInfo.Score = PlayerPrefs.GetInt("Score");
		}
		if( PlayerPrefs.HasKey("GAMEMODE") ){
			playerInfo.GAMEMODE = PlayerPrefs.GetInt("GAMEMODE");
		}
	}

	public void SetGameMode(int a){
		playerInfo.GAMEMODE = a;
	}
	void SavePlayerData(){
		
		PlayerPrefs.SetInt("LevelCurrent", playerInfo.LevelCurrent);
		PlayerPrefs.SetInt("LevelEnded", playerInfo.LevelEnded);
		PlayerPrefs.SetInt("Score", playerInfo.Score);
		PlayerPrefs.SetInt("GAMEMODE", playerInfo.GAMEMODE);
		
	}
	
	
	public void ShowPanel(RectTransform panelRect) {
		panelRect.anchoredPosition = new Vector2 (0,0);
	}
	
	public void HidePanel(RectTransform panelRect) {
		// Hiding moves the panel up by 2000 rather than deactivating it, so its objects stay
		// active.
		panelRect.anchoredPosition = new Vector2 (0,2000);
	}
	
	public void LoadLevel(int levelID) {
		// A level loads only when it is at most one past LevelEnded and not above LevelMax. With
		// LevelEnded 3 and LevelMax 10, level 4 loads and level 5 is ignored.
		if ( levelID <= (playerInfo.LevelEnded+1) && levelID <= playerInfo.LevelMax ) {
			playerInfo.LevelCurrent = levelID;
			SavePlayerData();
			
			textLoading.GetComponent<Text>().enabled = true;
			Debug.Log("Level "+ levelID.ToString() + " loaded");
			Application.LoadLevel ("game");
		}
	}

	public void LoadSurvival() {
		Debug.Log("SURVIVAL MODE ACTIVATED");
		// Saves LevelCurrent as 10 without the unlock check used by LoadLevel.
		playerInfo.LevelCurrent = 10;
		SavePlayerData();
		
		textLoading.GetComponent<Text>().enabled = true;
		Application.LoadLevel ("game");
		
	}
	
	void UpdateStars(int n) {
		for ( int i=0; i<n; i++ ) {
			// Stars  -  new level
			if( (i > playerInfo.LevelEnded ) || playerInfo.LevelMax <= i){
				lvlButton[i].transform.FindChild("Image").GetComponent<Image>().sprite = star[4];
				
				lvlButton[i].transform.FindChild("Text").GetComponent<Text>().enabled = false;
				
				lvlButton[i].GetComponent<Image>().sprite = blocked;
			}
			else if ( i == playerInfo.LevelEnded ){
				// The button at index LevelEnded is the next unfinished level, so it shows zero
				// stars.
				lvlButton[i].transform.FindChild("Image").GetComponent<Image>().sprite = star[0];  // no one else star
			}
			else {
				// find stars this level
				int res = 0;
				string s = "lvl" + (i+1).ToString();
				if( PlayerPrefs.HasKey(s) ) {
					res = PlayerPrefs.GetInt(s);
				}
				// A saved count outside 0 to 3 leaves the button's image unchanged.
				if ( (res >= 0) && (res < 4) ){
					lvlButton[i].transform.FindChild("Image").GetComponent<Image>().sprite = star[res];
				}
				
			}
		}
		
		
	}


	
	//**************************************
	//**************** M O R E *************
	//***********	**********	***********
	
	public void OpenGameURL(string sURL) {
		Application.OpenURL(sURL);
	}
}
