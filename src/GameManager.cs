/*
 * Controls one level's play state and stores player progress in PlayerPrefs. Start loads saved
 * data, clears the star count and enters Play. ChangeState, Lose and Win set gameState and
 * Time.timeScale, which is 1 for Play and 0 otherwise. Restart, next-level and menu transitions
 * save first, then reset timeScale to 1 before loading a scene. Best stars per level go under
 * "lvl" plus the level number, which MenuManager reads for its buttons.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {

	public GameObject screenGame;
	public GameObject screenPause;
	public GameObject screenWin;
	public GameObject screenLose;
	
	public GameState gameState = GameState.Play;
	
	public GameObject PL;

	public string gameURL;

	public enum GameState { Play, Pause, Win, Lose };

	public Vector2 JoyPos;

	void Start() {
		// Keys that are absent leave LevelCurrent, LevelEnded and Score unchanged, while XP and
		// the stats get fixed defaults.
		LoadPlayerData();

		// clear player info
		playerInfo.Star = 0;	

		// set game state
		ChangeState("Play");
	}
	
	public void SetJoy(Vector2 v){
		JoyPos = v;
	}

	void Update() {
		if (gameState == GameState.Play) {

		}
	}
	
	public void SetPlaySpeed(float speed){
		Time.timeScale = speed;

	}
	
	public void ChangeState(string state) {
		Debug.Log ("Switch game state to " + state);

		// Matching is exact and case-sensitive. An unknown string only logs a warning and changes
		// nothing.
		switch (state) {

		case "Play":
			gameState = GameState.Play;
			
			Time.timeScale = 1;
			break;

		case "Pause":
			gameState = GameState.Pause;
			
			Time.timeScale = 0;

			break;

		case "Win":
			gameState = GameState.Win;
			
			Time.timeScale = 0;
			break;

		case "Lose":
			gameState = GameState.Lose;
			
			Time.timeScale = 0;
			break;

		default:
			Debug.LogWarning("STATE NOT FOUND!");
			break;
		}
	}
	
	public void LevelRestart() {
		SavePlayerData();
		
		// timeScale persists across scene loads, so a paused value of 0 would freeze the reloaded
		// level.
		Time.timeScale = 1;
		Application.LoadLevel ("game");
	}

	public void LevelNext() {
		SavePlayerData();

		// The second save stores the incremented level, e.g. winning level 3 saves 4, and the
		// reloaded game scene starts there.
		playerInfo.LevelCurrent++;

		SavePlayerData();
		
		
		Time.timeScale = 1;
		Application.LoadLevel ("game");
	}
	
	public void LoadMenu() {
		// MenuManager opens its main panel for 0; LoadMenulLevel writes 1 to open the level panel
		// instead.
		PlayerPrefs.SetInt("param_level", 0);
		SavePlayerData();
		
		Time.timeScale = 1;
		Application.LoadLevel("menu");
	}

	public void LoadMenulLevel() {
		PlayerPrefs.SetInt("param_level", 1);
		SavePlayerData();
		
		Time.timeScale = 1;
		Application.LoadLevel("menu");
	}
	
	public void Lose() {
		gameState = GameState.Lose;
		Time.timeScale = 0;

		Debug.Log ("Lose");
		
		screenGame.SetActive(false);
		screenLose.SetActive(true);


		// Each named sound object must exist and be active, since GameObject.Find only returns
		// active objects.
		GameObject.Find ("soundWin").GetComponent<AudioSource>().mute = true;
		GameObject.Find ("soundEat").GetComponent<AudioSource>().mute = true;
		GameObject.Find ("soundCity").GetComponent<AudioSource>().mute = true;
		
		GameObject.Find ("soundCity").GetComponent<AudioSource>().Stop();
		
		GameObject.Find ("soundJump").GetComponent<AudioSource>().mute = true;
		GameObject.Find ("soundPunch1").GetComponent<AudioSource>().mute = true;
		GameObject.Find ("soundCoin").GetComponent<AudioSource>().mute = true;
		GameObject.Find ("soundGoat").GetComponent<AudioSource>().mute = true;
		GameObject.Find ("soundHealth").GetComponent<AudioSource>().mute = true;
		GameObject.Find ("soundKick").GetComponent<AudioSource>().mute = true;
		GameObject.Find ("soundManScream").GetComponent<AudioSource>().mute = true;
		GameObject.Find ("soundOuch").GetComponent<AudioSource>().mute = true;
		GameObject.Find ("soundBack").GetComponent<AudioSource>().mute = true;
		GameObject.Find ("soundDeath").GetComponent<AudioSource>().Play();


		Time.timeScale = 0;
	}

	public void Win() {
		// Each win sets 3 stars; the clamp keeps the value a valid index into the star sprites.
		playerInfo.Star = 3;

		gameState = GameState.Win;
		Time.timeScale = 0;
		
		Debug.Log ("Win " + playerInfo.Star.ToString() + " stars");
		
		screenGame.SetActive(false);
		screenWin.SetActive(true);
		
		
		playerInfo.Star = Mathf.Clamp(playerInfo.Star,0,3);

		// check can we unlock new level and update player progress points
		
		
		SetLevelStar(playerInfo.Star);
		// LevelEnded only grows, and it is persisted by the next save on a scene change rather
		// than here.
		if(playerInfo.LevelCurrent > playerInfo.LevelEnded){
			playerInfo.LevelEnded = playerInfo.LevelCurrent;
		}
		
		
		// The star array needs a sprite for each count from 0 to 3, and screenWin needs a direct
		// child named Image.
		screenWin.transform.Find("Image").GetComponent<Image>().sprite = star[playerInfo.Star];
	}
	
	
	// ******** LOAD & SAVE DATA FROM PREFS ************
	
	public Sprite[] star;
	static Dictionary <string, int> hc;
	
	[System.Serializable]
	public struct PlayerData{
		public int LevelCurrent;
		public int LevelEnded;
		public int LevelMax;
		public int Score;
		public int Star;

		public int XP;
		public int PLEVEL;

		public int PHEALTH;
		public int PENERGY;
		public int PFOOD;

		public int GAMEMODE;
	}
	public PlayerData playerInfo;
	
	public void LoadPlayerData(){
		if( PlayerPrefs.HasKey("LevelCurrent") ) {
			playerInfo.LevelCurrent = PlayerPrefs.GetInt("LevelCurrent");
		}
		if( PlayerPrefs.HasKey("LevelEnded") ) {
			playerInfo.LevelEnded = PlayerPrefs.GetInt("LevelEnded");
		}
		if( PlayerPrefs.HasKey("Score") ){
			playerInfo.Score = PlayerPrefs.GetInt("Score");
		}
		// Defaults on a fresh install: XP 0, PLEVEL 1, PHEALTH 40, PENERGY 80, PFOOD 40.
		if (PlayerPrefs.HasKey ("XP")) {
			playerInfo.XP = PlayerPrefs.GetInt("XP");
		}
		else{
			playerInfo.XP = 0;
		}
		if( PlayerPrefs.HasKey ("PLEVEL") ){
			playerInfo.PLEVEL = PlayerPrefs.GetInt("PLEVEL");
		}
		else{
			playerInfo.PLEVEL = 1;
		}
		if (PlayerPrefs.HasKey ("PHEALTH")) {
			playerInfo.PHEALTH = PlayerPrefs.GetInt("PHEALTH");
		}
		else{
			playerInfo.PHEALTH = 40;
		}
		if (PlayerPrefs.HasKey ("PENERGY")) {
			playerInfo.PENERGY = PlayerPrefs.GetInt("PENERGY");
		}
		else{
			playerInfo.PENERGY = 80;
		}
		if (PlayerPrefs.HasKey ("PFOOD")) {
			playerInfo.PFOOD = PlayerPrefs.GetInt("PFOOD");
		}
		else{
			playerInfo.PFOOD = 40;
		}



	}
	void SavePlayerData(){
		
		PlayerPrefs.SetInt("LevelCurrent", playerInfo.LevelCurrent);
		PlayerPrefs.SetInt("LevelEnded", playerInfo.LevelEnded);
		PlayerPrefs.SetInt("Score", playerInfo.Score);

		// The floors also change playerInfo in memory, e.g. PHEALTH 10 is saved and kept as 25.
		if(playerInfo.PHEALTH<25){
			playerInfo.PHEALTH = 25;
		}
		PlayerPrefs.SetInt("PHEALTH", playerInfo.PHEALTH);
		if(playerInfo.PENERGY<50){
			playerInfo.PENERGY = 50;
		}
		PlayerPrefs.SetInt("PENERGY", playerInfo.PENERGY);
		if(playerInfo.PFOOD<25){
			playerInfo.PFOOD = 25;
		}
		PlayerPrefs.SetInt("PFOOD", playerInfo.PFOOD);

		PlayerPrefs.SetInt("XP", playerInfo.XP);
		PlayerPrefs.SetInt("PLEVEL", playerInfo.PLEVEL);
		
		Debug.Log ("L" + playerInfo.PLEVEL + " XP" + playerInfo.XP + "  H"+ playerInfo.PHEALTH + " E"+ playerInfo.PENERGY + " F"+ playerInfo.PFOOD);
	}
	
	int GetLevelStar(){
		int res = 0;
		string s = "lvl" + playerInfo.LevelCurrent.ToString();
		if( PlayerPrefs.HasKey(s) ) {
			res = PlayerPrefs.GetInt(s);
		}
		
		return res;
	}
	
	/// <summary>
	/// Keeps the best result: an existing entry is overwritten only by a higher count, e.g. stored
	/// 2 with 3 saves 3, but stored 3 with 1 is unchanged.
	/// </summary>
	void SetLevelStar(int stars){
		int res = 0;
		string s = "lvl" + playerInfo.LevelCurrent.ToString();
		if( PlayerPrefs.HasKey(s) ) {
			res = PlayerPrefs.GetInt(s);
			if ( res < stars ) {
				PlayerPrefs.SetInt (s,stars);
				Debug.Log("saved stars: ");
				Debug.Log(stars);
				
			}
			
		}
		else {
			PlayerPrefs.SetInt (s,stars);
			Debug.Log("saved stars: ");
			Debug.Log(stars);
		}
		
		
		
		return;
	}



	
	//**************************************
	//**************** M O R E *************
	//***********	**********	***********

	public void OpenGameURL(string sURL) {
		Application.OpenURL(sURL);
	}
}
