/*
 * Runs the player goat during play: Update reads the joystick position that GameManager shares,
 * ticks hunger and the stat bars, then calls AnimUpdate, CatEvents, RotatePlayer and MovePlayer
 * before it tests the current level's mission counter and calls WINWIN or Lose. The button
 * handlers PlayerAttack, PlayerJump and PlayerFood start an action only when the jump, eat and
 * attack timers are all zero. AnimUpdate counts those timers down, so one action blocks the others
 * until it ends. What the goat is touching comes from PlayerTriggerCollider's coltag and colobj.
 * Awake must run first: it loads the saved stats into the bars, sets the mission text and places
 * the goat.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives the goat from joystick and button input, ticks the health, energy and food bars and
/// checks the mission goal for the current level each frame while the game state is Play.
/// </summary>
public class PlayerController : MonoBehaviour {

	public GameObject player;
	public float runSpeed;
	public float turnSpeed;
	public float attackSpeed;
	public float jumpSpeed;
	public Transform trJump;
	public Transform trForward;
	public Transform trCenter;

	public int healthMax;
	public int healthCurrent;
	public int energyMax;
	public int energyCurrent;
	public int foodMax;
	public int foodCurrent;

	/// <summary>
	/// Mission counters, raised here or by other scripts; Update compares the one that matches the
	/// current level against that level's goal.
	/// </summary>
	public int counter_Mogil;
	public int counter_EmoKill;
	public int counter_PoliceButt;
	public int counter_PeopleButt;
	public int counter_HippieKill;
	public int counter_PeopleKill;
	public int counter_CrashHydrant;
	public int counter_CrashGraves;
	public int counter_CabbageEat;

	public Bar barHealth;
	public Bar barEnergy;
	public Bar barFood;
	/// <summary>
	/// The bars ending in E belong to the evolve screen; BuyXP and WINWIN write them and copy their
	/// values into the saved stats.
	/// </summary>
	public Bar barHealthE;
	public Bar barEnergyE;
	public Bar barFoodE;
	public Text counterXP;
	public Text counterLEVEL;
	public Text winXP;
	public Text evolveXP;

	public int PPL;

	GameManager gm;

	int tutortextcount;
	public GameObject textmission;

	public void SoundPlay(string s){
		// Looks the sound source up by object name on every call, so an object with exactly that
		// name and an AudioSource must exist in the scene.
		GameObject.Find (s).GetComponent<AudioSource> ().Play ();
	}

	/// <summary>
	/// Each stat has a fixed XP price (health 50, energy 20, food 100) and raises its evolve bar by
	/// 5. The purchase is skipped when that bar is already at its max or XP is short; for example,
	/// buying health with 60 XP leaves 10. The XP label is refreshed either way.
	/// </summary>
	public void BuyXP(string s){
		if (s == "health" && gm.playerInfo.XP >= 50 && barHealthE.pcur != barHealthE.pmax) {
			gm.playerInfo.XP -= 50;
			barHealthE.SetCurrent (barHealthE.pcur + 5);
			gm.playerInfo.PHEALTH = barHealthE.pcur;
		} else if (s == "energy" && gm.playerInfo.XP >= 20 && barEnergyE.pcur != barEnergyE.pmax) {
			gm.playerInfo.XP -= 20;
			barEnergyE.SetCurrent (barEnergyE.pcur + 5);
			gm.playerInfo.PENERGY = barEnergyE.pcur;
		} else if (s == "food" && gm.playerInfo.XP >= 100 && barFoodE.pcur != barFoodE.pmax) {
			gm.playerInfo.XP -= 100;
			barFoodE.SetCurrent (barFoodE.pcur + 5);
			gm.playerInfo.PFOOD = barFoodE.pcur;
		}
		evolveXP.text="XP "+gm.playerInfo.XP;
	}

	void Awake(){
		// GameManager must sit on the same object, since every later method reads playerInfo and
		// JoyPos through gm.
		gm = GetComponent<GameManager> ();
		anim = GameObject.Find ("Goat").GetComponent<Animation> ();
		animstate = 0;
		jumptimer = 0.8f;
		eattimer = 1;
		attacktimer = 0.5f;

		barHealth.SetMax (healthMax);
		barEnergy.SetMax (energyMax);
		barFood.SetMax (foodMax);

		// Saved stats are loaded before the bars are filled, and XP is zeroed so each level counts
		// its XP from nothing.
		gm.LoadPlayerData ();
		healthCurrent=gm.playerInfo.PHEALTH;
		energyCurrent=gm.playerInfo.PENERGY;
		foodCurrent=gm.playerInfo.PFOOD;
		gm.playerInfo.XP=0;
		PPL=gm.playerInfo.PLEVEL;

		if (gm.playerInfo.PLEVEL <= 1) {
			gm.playerInfo.PLEVEL=1;
		}

		// A save with no health left restarts at 25 in all three stats and costs one player level,
		// which never goes below 1.
		if(healthCurrent<=0){
			gm.playerInfo.PHEALTH=25;
			gm.playerInfo.PENERGY=25;
			gm.playerInfo.PFOOD=25;
			healthCurrent=gm.playerInfo.PHEALTH;
			energyCurrent=gm.playerInfo.PENERGY;
			foodCurrent=gm.playerInfo.PFOOD;
			gm.playerInfo.PLEVEL--;
			if (gm.playerInfo.PLEVEL <= 1) {
				gm.playerInfo.PLEVEL=1;
			}
		}
		barHealth.SetCurrent (healthCurrent);
		barEnergy.SetCurrent (energyCurrent);
		barFood.SetCurrent (foodCurrent);
		gm.playerInfo.XP=0;
		Debug.Log("L"+gm.playerInfo.PLEVEL+" XP"+gm.playerInfo.XP+"  H"+gm.playerInfo.PHEALTH+" E"+gm.playerInfo.PENERGY+" F"+gm.playerInfo.PFOOD);

		// The mission text is picked from the current level, and level 10 also hides the mission
		// button.
		if(gm.playerInfo.LevelCurrent==1)
			textmission.GetComponent<Text> ().text = "FIND AND EAT 5 APPLES";
		else if(gm.playerInfo.LevelCurrent==2)
			textmission.GetComponent<Text> ().text = "HEAD BUTT 1 PEOPLE";
		else if(gm.playerInfo.LevelCurrent==3)
			textmission.GetComponent<Text> ().text = "HEAD BUTT 4 PEOPLE";
		else if(gm.playerInfo.LevelCurrent==4)
			textmission.GetComponent<Text> ().text = "FIND AND HEAD BUTT 3 POLICEMAN";
		else if(gm.playerInfo.LevelCurrent==5)
			textmission.GetComponent<Text> ().text = "FIND AND KILL HIPPIE";
		else if(gm.playerInfo.LevelCurrent==6)
			textmission.GetComponent<Text> ().text = "KILL 10 PEOPLE";
		else if(gm.playerInfo.LevelCurrent==7)
			textmission.GetComponent<Text> ().text = "CRASH 10 HYDRANTS";
		else if(gm.playerInfo.LevelCurrent==8)
			textmission.GetComponent<Text> ().text = "FIND AND KILL EMO";
		else if(gm.playerInfo.LevelCurrent==9)
			textmission.GetComponent<Text> ().text = "CRASH 10 GRAVES";
		else if(gm.playerInfo.LevelCurrent==10) {
			textmission.GetComponent<Text> ().text = "YOU MUST SURVIVE!";
			GameObject.Find ("btnMis").SetActive (false);
		}

		TEXTMISS.text = textmission.GetComponent<Text> ().text;

		Debug.Log(gm.playerInfo.LevelCurrent);


		// Odd levels start the goat at L1TR and even levels at L2TR.
		if(gm.playerInfo.LevelCurrent%2==1)
			player.transform.position = L1TR.transform.position;
		else
			player.transform.position = L2TR.transform.position;

		if(gm.playerInfo.LevelCurrent!=1)
			Destroy(GameObject.Find("TUTOR1"));

		// When btrash is set, each TR marker is replaced. Random.Range(1, 5) yields 1 to 4, and a
		// 2 or 3 spawns TRASH one unit above the marker, so about half the markers get trash.
		GameObject[] trashPoints = GameObject.FindGameObjectsWithTag ("TR");
		if (btrash) {
			for (int a = 0; a < trashPoints.Length; a++) {
				Vector3 changePos = trashPoints [a].transform.position + new Vector3 (0, 1, 0);
				Destroy (trashPoints [a]);
				int x = Random.Range (1, 5);
				if(x==2)
					Instantiate (TRASH, changePos, new Quaternion ());
				else if(x==3)
					Instantiate (TRASH, changePos, new Quaternion ());
			}
		}
	}

	void Start () {
		// The first level opens paused.
		if (gm.playerInfo.LevelCurrent == 1)
			gm.ChangeState ("Pause");
	}
	public int GetXP(){
		return gm.playerInfo.XP;
	}

	public void SetXP(int x){
		gm.playerInfo.XP = x;
	}
	public int GetPLEVEL(){
		return gm.playerInfo.PLEVEL;
	}

	public void SetPLEVEL(int x){
		gm.playerInfo.PLEVEL = x;
	}

	public void UpdateXP(){

		// Integer division, so 95 XP gives level 9.
		SetPLEVEL(GetXP() / 10);
	}

	float t;
	int lvl;
	public GameObject TRASH;
	public GameObject TRASHEMPTY;
	public bool btrash;
	public void RotatePlayer(){	
		// The idle or turning animation is chosen only when no action timer runs and the stick is
		// nearly centred vertically; a sideways push of 0.6 or more shows the run cycle.
		if(jumpf==0&&eatf==0 && attackf==0 && Mathf.Abs(gm.JoyPos.y)<0.1f){
			if(Mathf.Abs(gm.JoyPos.x)<0.6f)
				animstate = 0;
			else
				animstate = 5;
		}

		// Each call turns the goat by stick x times twice turnSpeed degrees.
		player.transform.Rotate (new Vector3(0,gm.JoyPos.x*turnSpeed*2,0) );
	}
	public void MovePlayer(){
		// A forward stick moves the goat at runSpeed scaled by stick y. Otherwise it moves at half
		// that rate, backward for negative y, with the run animation.
		if(jumpf==0&&eatf==0&&attackf==0){	
			if(gm.JoyPos.y>0.2f)
				animstate = 1;
			if(gm.JoyPos.y>0)
				player.transform.Translate (transform.forward * (runSpeed * Time.deltaTime * gm.JoyPos.y)*1); 
			else if(gm.JoyPos.y<0.2f){
				animstate = 5;
				player.transform.Translate (transform.forward * (runSpeed * Time.deltaTime * gm.JoyPos.y/2)*1); 
			}
		}
	}
	/// <summary>
	/// Cleared when the attack animation starts and set again once attackf runs out, so Atack plays
	/// once per attack.
	/// </summary>
	bool canAttackFlag = true;
	public void PlayerAttack(){
		if(jumpf==0&&eatf==0&&attackf==0){
			bool canAttack = false;
			// Random.Range(1, 6) yields 1 to 5, so one attack in five costs a point of energy,
			// floored at 0.
			if (Random.Range (1, 6) == 2) {
				energyCurrent-=1;
			}
			if (energyCurrent < 0)
				energyCurrent = 0;
			// attackf starts at attacktimer, which Awake sets to 0.5, so the > 0.2 checks below
			// pass right after this line whenever attacktimer exceeds 0.2.
			attackf = attacktimer;
			Debug.Log(PTC.coltag+attackf);
			// Dogs, rats and birds carrying a BotController lose 5 health per hit.
			if(attackf>0.2&&PTC.coltag=="dog"){
				if(PTC.colobj!=null)
					PTC.colobj.GetComponent<BotController>().healthCurrent-=5;
				SoundPlay("soundPunch1");
				canAttack = true;
			}
			if(attackf>0.2&&PTC.coltag=="rat"){
				if(PTC.colobj!=null)
					PTC.colobj.GetComponent<BotController>().healthCurrent-=5;
				SoundPlay("soundPunch1");
				canAttack = true;
			}
			if(attackf>0.2&&PTC.coltag=="bird"){
				if(PTC.colobj!=null)
					PTC.colobj.GetComponent<BotController>().healthCurrent-=5;
				SoundPlay("soundPunch1");
				canAttack = true;
			}
			if(attackf>0.2&&PTC.coltag=="ai_man"){
				// A man who is still alive gives 50 XP per hit; butterNum keeps counter_PeopleButt
				// from counting the same man twice.
				if(PTC.colobj!=null && PTC.colobj.GetComponent<ManAI>().healthCurrent>0){
					canAttack = true;
					Debug.Log(PTC.colobj.GetComponent<ManAI>().healthCurrent);
					Debug.Log("fight with man!");
					if(PTC.colobj.GetComponent<ManAI>().typeName!="dog"&&PTC.colobj.GetComponent<ManAI>().typeName!="police"&&PTC.colobj.GetComponent<ManAI>().butterNum==0){
						counter_PeopleButt++;
						PTC.colobj.GetComponent<ManAI>().butterNum++;
					}
					gm.playerInfo.XP+=50;
					PTC.colobj.GetComponent<ManAI>().headButted++;
					// Police and dog types give another 50 XP and enter state 2, and police count
					// once toward counter_PoliceButt. Other types take 5 damage and enter state 1.
					if(PTC.colobj.GetComponent<ManAI>().typeName=="police"){
						GameObject.Find ("soundOuch").GetComponent<AudioSource> ().Play ();
						if(PTC.colobj.GetComponent<ManAI>().butterNum==0){
							PTC.colobj.GetComponent<ManAI>().butterNum++;
							counter_PoliceButt++;
							counter_PeopleButt++;
						}
						PTC.colobj.GetComponent<ManAI>().SetState(2);
						gm.playerInfo.XP+=50;
					}
					else if(PTC.colobj.GetComponent<ManAI>().typeName=="dog"){
						PTC.colobj.GetComponent<ManAI>().SetState(2);
						gm.playerInfo.XP+=50;
					}
					else{
						PTC.colobj.GetComponent<ManAI>().SetState(1);
						PTC.colobj.GetComponent<ManAI>().healthCurrent-=5;
					}
				}
				SoundPlay("soundKick");
				canAttack = true;
			}
			// Tagged crash objects report the hit to their MissionCounter.
			if(attackf>0.2&&PTC.coltag=="crash_t2"){
				if(PTC.colobj!=null)
					PTC.colobj.GetComponent<MissionCounter>().GoatButt();
				SoundPlay("soundPunch1");
				canAttack = true;
			}
			if(attackf>0.2&&PTC.coltag=="crash_t1"){
				if(PTC.colobj!=null)
					PTC.colobj.GetComponent<MissionCounter>().GoatButt();
				SoundPlay("soundPunch1");
				canAttack = true;
			}
			// Any other object being touched still plays the punch sound.
			if(attackf>0.2 && PTC.colobj!=null){
				SoundPlay("soundPunch1");
				canAttack = true;
			}
			animstate = 4;
			// The lunge pushes the rigidbody forward at 4.5 times attackSpeed.
			player.GetComponent<Rigidbody>().velocity = player.transform.forward * attackSpeed * 4.5f;
		}
	}
	public void PlayerFood(){
		// Eating needs the eat button to be showing, and CatEvents shows it only while food is
		// being touched.
		if(btnFood.activeSelf&&jumpf==0&&eatf==0&&attackf==0){		
			animstate = 3;
			eatf = eattimer;
		}
	}
	public GameObject btnFood;

	public int counterDog;
	public int counterRat;
	public int counterRatEat;
	public int counterCat;
	public int counterBird;
	
	public void PlayerJump(){
		if(jumpf==0&&eatf==0&&attackf==0){
			animstate = 2;
			SoundPlay("soundJump");
			// The jump lasts jumptimer plus 0.5 seconds, which is 1.3 with Awake's value of 0.8.
			jumpf = jumptimer+0.5f;
		}
	}

	public void CatEvents(){
		// While food is touched the eat button shows. Once an eat starts, eatf stays above 0.2 for
		// its first eattimer minus 0.2 seconds, and in that window the item is eaten for 5 health,
		// 5 energy and 10 food. A MedKit plays the health sound, and other food counts toward
		// counter_CabbageEat.
		if (PTC.coltag == "food"&&PTC.colobj!=null) {		
			btnFood.SetActive(true);
			if (eatf > 0.2f) {
				healthCurrent += 5;
				energyCurrent += 5;
				foodCurrent += 10;
				Destroy (PTC.colobj);
				btnFood.SetActive(false);
				if (PTC.colobj.name == "MedKit")
					//play sound
				SoundPlay("soundHealth");
				else {
					counter_CabbageEat++;
					SoundPlay("soundEat");
				}
			}
		}
		else if(PTC.coltag == "foodr"&&PTC.colobj!=null){
			// counterRatEat rises on every frame the goat stays on rat food, not once per item.
			counterRatEat+=1;
			btnFood.SetActive(true);
			if (eatf > 0.2f) {
				healthCurrent +=5;
				energyCurrent +=5;
				foodCurrent +=10;
				Destroy (PTC.colobj);
				btnFood.SetActive(false);
			}
		}
		else 
			btnFood.SetActive(false);
	}
	public Animation anim;
	/// <summary>
	/// Holds 0 for idle, 1 for run forward, 4 for attack and 5 for turning or backing up;
	/// AnimUpdate maps each value to a clip.
	/// </summary>
	public int animstate;
	//2 - jump
	//3 - food
	public Text TEXTMISS;
	public Transform L1TR;
	public Transform L2TR;
	public void AnimUpdate(){
		// The timers count down by frame time and clamp at 0, and the other methods treat zero as
		// no action running.
		jumpf-=Time.deltaTime;
		if (jumpf<0) {
			inair = false;
			jumpf=0;
		}
		// inair makes the velocity toward trJump apply once per jump; it resets only when jumpf
		// expires.
		if (!inair && jumpf>0) {
			inair = true;
			player.GetComponent<Rigidbody>().velocity=(trJump.position-player.transform.position)*jumpSpeed*1.2f;
		}
		eatf-=Time.deltaTime;
		if(eatf<0)
			eatf = 0;
		attackf-=Time.deltaTime;
		// While attackf runs, animstate is held at 4 whatever else set it.
		if(attackf<0){
			attackf=0;
			canAttackFlag = true;
		}
		else
			animstate = 4;

		if(animstate==0 && canAttackFlag)
			anim.CrossFade("Idle");
		else if(animstate==1)
			anim.CrossFade("Run");
		else if(animstate==2)
			anim.CrossFade("Run");
		else if(animstate==3)
			anim.Play("Atack");
		else if(animstate==4 && canAttackFlag && !anim.IsPlaying("Atack") && attackf>0){
			anim.Play("Atack");
			canAttackFlag = false;
		}
		else if(animstate==5)
			anim.CrossFade("Run");
	}
	public float jumptimer;
	public float jumpf;
	public bool inair;
	public float eattimer;
	public float eatf;
	public float attacktimer;
	public float attackf;

	public PlayerTriggerCollider PTC;

	/// <summary>
	/// Carries the bar values at the moment of winning into both the evolve bars and the saved
	/// stats, so the next level starts from them. It then hides the game menu, shows the earned XP
	/// on the win and evolve screens and hands over to gm.Win.
	/// </summary>
	public void WINWIN(){
		barHealthE.SetCurrent (barHealth.pcur);
		barEnergyE.SetCurrent (barEnergy.pcur);
		barFoodE.SetCurrent (barFood.pcur);
		gm.playerInfo.PHEALTH = barHealth.pcur;
		gm.playerInfo.PENERGY = barEnergy.pcur;
		gm.playerInfo.PFOOD = barFood.pcur;
		gm.playerInfo.XP=GetXP();
		SoundPlay ("soundWin");
		GameObject.Find ("GameMenu").SetActive (false);
		winXP.text="XP "+GetXP().ToString();
		evolveXP.text="XP "+GetXP().ToString();
		gm.playerInfo.XP=GetXP();
		gm.Win();
	}
	void Update () {

		if (gm.gameState == GameManager.GameState.Play) {
			// Every 200 frames an idle goat has a one-in-six chance to bleat.
			if (Time.frameCount % 200 == 1 && Random.Range (1, 7) == 1 && anim.IsPlaying("Idle")) {
				SoundPlay ("soundGoat");
			}
			t += Time.deltaTime;
			// Every six seconds food drops by 1. Once food reaches 0, health drops by 1 per tick
			// instead; with 3 food, health first drops at the third tick, about 18 seconds in.
			if (t > 6) {
				t = 0;
				foodCurrent--;
				if (foodCurrent <= 0) {
					healthCurrent--;
					foodCurrent = 0;
				}
			}
			barHealth.SetCurrent (healthCurrent);
			barEnergy.SetCurrent (energyCurrent);
			barFood.SetCurrent (foodCurrent);
			counterXP.text = gm.playerInfo.XP.ToString ();
			counterLEVEL.text = gm.playerInfo.PLEVEL.ToString ();
			// The joystick backing fades in only while the stick is off-centre.
			if(gm.JoyPos.x==0&&gm.JoyPos.y==0)
				GameObject.Find("SingleJoyBack").GetComponent<GUITexture>().color=new Color(1,1,1,0);
			else
				GameObject.Find("SingleJoyBack").GetComponent<GUITexture>().color=new Color(1,1,1,0.1f);
	
			AnimUpdate ();

			CatEvents ();

			if (gm.JoyPos.x < 0)
				RotatePlayer ();
			else if (gm.JoyPos.x > 0)
				RotatePlayer ();
			if (gm.JoyPos.y > 0.1f || gm.JoyPos.y < 0.2f) {
				MovePlayer ();
			}
			if (gm.JoyPos.y == 0 && gm.JoyPos.x == 0 &&eatf==0&&jumpf==0) {
				animstate = 0;
			}
			// Speed follows energy, so 34 energy gives 34/17 + 5 = 7. Each frame also has a
			// 1-in-300 chance to regain one energy.
			runSpeed=(float)energyCurrent/17+5;
			if(Random.Range(0, 300)==123)
				energyCurrent+=1;

			// Death resets the saved stats to 25 before Lose, so a retry starts from those values.
			if (healthCurrent <= 0) {
				gm.playerInfo.PHEALTH = 25;
				gm.playerInfo.PENERGY = 25;
				gm.playerInfo.PFOOD = 25;
				healthCurrent = 25;
				foodCurrent = 25;
				energyCurrent = 25;
				gm.Lose ();
			}

			// Each level's goal reads one counter: level 9 uses counter_Mogil, and level 10 needs
			// 150 kills.
			if(gm.playerInfo.LevelCurrent==1){
				if(counter_CabbageEat>=5){
					WINWIN();
				}
			}
			else if(gm.playerInfo.LevelCurrent==2){
				if(counter_PeopleButt>=1){
					WINWIN();
				}
			}
			else if(gm.playerInfo.LevelCurrent==3){
				if(counter_PeopleButt>=4){
					WINWIN();
				}
			}
			else if(gm.playerInfo.LevelCurrent==4){
				if(counter_PoliceButt>=3){
					WINWIN();
				}
			}
			else if(gm.playerInfo.LevelCurrent==5){
				if(counter_HippieKill>=1){
					WINWIN();
				}
			}
			else if(gm.playerInfo.LevelCurrent==6){
				if(counter_PeopleKill>=10){
					WINWIN();
				}
			}
			else if(gm.playerInfo.LevelCurrent==7){
				if(counter_CrashHydrant>=10){
					WINWIN();
				}
			}
			else if(gm.playerInfo.LevelCurrent==8){
				if(counter_EmoKill>=1){
					WINWIN();
				}
			}
			else if(gm.playerInfo.LevelCurrent==9){
				if(counter_Mogil>=10){
					WINWIN();
				}
			}
			else if(gm.playerInfo.LevelCurrent==10){
				if(counter_PeopleKill>=150){
					WINWIN();
				}
			}

		}
	}
}
