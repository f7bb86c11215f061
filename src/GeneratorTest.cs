/*
 * Spawns egg prefabs from Update on a timer, reusing deactivated instances from a pool before
 * instantiating new ones. Update picks the spawn delay, and at some scores the time scale and game
 * speed, from the exact current score. PutEgg picks a random prefab and animation clip and hands
 * prefabs tagged "Anti" to PutAnti, which spawns one or two copies with different clips. KillEgg
 * fills the deadEggs pool that both spawners draw from. The delta field is shared by FadeIn and
 * FadeOut, and setting it to -1 in Update moves the fade sprite toward loading the next level.
 */
using UnityEngine;

public class GeneratorTest : MonoBehaviour {

	#region 

	public GameObject rabbit;
	public GameObject[] eggs;
	public AnimationClip[] clips; 
	/// <summary>
	/// Holds the Animation whose clip is set before instantiating; for "Anti" prefabs it is the
	/// first child's Animation.
	/// </summary>
	Animation[] anims;
	/// <summary>
	/// Time.time of the last spawn; PutEgg spawns again once delay seconds have passed since then.
	/// </summary>
	public float time;
	public float delay;

	int rabbitScores = -1;
	/// <summary>
	/// Deactivated egg instances: KillEgg adds them and the spawners take them back out, with room
	/// for 500.
	/// </summary>
	GameObject[] deadEggs = new GameObject[500];

	SpriteRenderer rect;
	/// <summary>
	/// Fade step shared by both fades: FadeIn runs while it is at most 0.015, and FadeOut runs only
	/// while it is zero or negative.
	/// </summary>
	float delta;
	bool isWinPlayed; // Win plays once per fade-out

	#endregion

	#region Unity

	void Start () {
		anims = new Animation[eggs.Length];
		for (int i =0;i<eggs.Length;i++){
			if (eggs[i].tag!="Anti")
				anims[i] = eggs[i].animation;
			else
				anims[i] = eggs[i].transform.GetChild (0).animation;
		}

		// A small positive start lets FadeIn run while FadeOut returns at once.
		delta = 0.001f;
	}
	
	void Update () {
		if (GameStats.Stats.gameSpeed == 0 || Time.timeScale <= 0.1f)
			return;
		PutEgg ();

		// Every later check uses exact equality, so each delay lasts until the score reaches the
		// next listed value; at score 30 the delay is still the 2.5 set at 25.
		if (GameStats.Stats.scores < 5){
			delay = 0.3f;
			Time.timeScale = 1f;
		} 
		else if (GameStats.Stats.scores == 5)
			delay = 1f;
		else if (GameStats.Stats.scores == 25)
			delay = 2.5f;
		else if (GameStats.Stats.scores == 50)
			delay = 2f;
		else if (GameStats.Stats.scores == 85)
			delay = 1.5f;
		else if (GameStats.Stats.scores == 100) {
			delay = 2.5f;
			Time.timeScale = 1f;
			GameStats.Stats.gameSpeed = 1f;
		}
		else if (GameStats.Stats.scores == 120)
			delay = 2f;
		else if (GameStats.Stats.scores == 150)
			delay = 1.8f;
		else if (GameStats.Stats.scores == 185)
			delay = 1.4f;
		else if (GameStats.Stats.scores == 200) {
			delay = 3f;
			// The speed-up and the fade-out switch happen only when the loaded level index is
			// below 1.
			if (Application.loadedLevel < 1) {
				Time.timeScale = 1.3f;
				GameStats.Stats.gameSpeed = 1.3f;
				delta = -1f;
			}
		}
		else if (GameStats.Stats.scores == 225)
			delay = 2.5f;
		else if (GameStats.Stats.scores == 250)
			delay = 2f;
		else if (GameStats.Stats.scores == 285)
			delay = 1.5f;
		else if (GameStats.Stats.scores == 300) {
			delay = 5f;
			Time.timeScale = 1.4f;
			GameStats.Stats.gameSpeed = 1.4f;
		}
		else if (GameStats.Stats.scores == 305)
			delay = 2.5f;
		else if (GameStats.Stats.scores == 320)
			delay = 1.5f;
		else if (GameStats.Stats.scores == 327)
			delay = 5f;
		else if (GameStats.Stats.scores == 330)
			delay = 1.5f;
		else if (GameStats.Stats.scores == 335)
			delay = 3f;
		else if (GameStats.Stats.scores == 350)
			delay = 1.7f;
		else if (GameStats.Stats.scores == 385)
			delay = 1.35f;
		else if (GameStats.Stats.scores == 400) {
			delay = 4f;
			if (Application.loadedLevel < 2) {
				Time.timeScale = 1.6f;
				GameStats.Stats.gameSpeed = 1.6f;
				delta = -1f;
			}
		}
		else if (GameStats.Stats.scores == 405)
			delay = 3f;
		else if (GameStats.Stats.scores == 425)
			delay = 2f;
		else if (GameStats.Stats.scores == 450)
			delay = 1.5f;
		else if (GameStats.Stats.scores == 485)
			delay = 1.3f;
		else if (GameStats.Stats.scores == 500)
			delay = 2f;
		else if (GameStats.Stats.scores == 525)
			delay = 2.5f;
		else if (GameStats.Stats.scores == 585)
			delay = 2f;
		else if (GameStats.Stats.scores == 600) {
			delay = 5f;
			if (Application.loadedLevel < 3) {
				Time.timeScale = 1.65f;
				GameStats.Stats.gameSpeed = 1.65f;
				delta = -1f;
			}
		}
		else if (GameStats.Stats.scores == 605)
			delay = 1.5f;
		else if (GameStats.Stats.scores == 650)
			delay = 3f;
		else if (GameStats.Stats.scores == 685)
			delay = 2f;
		else if (GameStats.Stats.scores == 700) {
			delay = 4f;
			Time.timeScale = 1.65f;
			GameStats.Stats.gameSpeed = 1.65f;
		}
		else if (GameStats.Stats.scores == 705)
			delay = 3.5f;
		else if (GameStats.Stats.scores == 710)
			delay = 3f;
		else if (GameStats.Stats.scores == 725)
			delay = 2f;
		else if (GameStats.Stats.scores == 750)
			delay = 1.4f;
		else if (GameStats.Stats.scores == 785)
			delay = 2f;
		else if (GameStats.Stats.scores == 800) {
			delay = 2.5f;
			if (Application.loadedLevel < 4) {
				Time.timeScale = 1.8f;
				GameStats.Stats.gameSpeed = 1.8f;
				delta = -1f;
			}
		}
		else if (GameStats.Stats.scores == 805)
			delay = 1.5f;
		else if (GameStats.Stats.scores == 810)
			delay = 2f;
		else if (GameStats.Stats.scores == 825)
			delay = 1.75f;
		else if (GameStats.Stats.scores == 850)
			delay = 1.4f;
		else if (GameStats.Stats.scores == 915)
			delay = 1.55f;
		else if (GameStats.Stats.scores == 1000)	{
			// Raising the score past 1000 makes this branch run only once.
			GameStats.Stats.scores++;
			GameObject.Find ("Pause_ButtonOff").SendMessage ("OnMouseDown");
			Handheld.PlayFullScreenMovie ("Clip.mp4",Color.black,FullScreenMovieControlMode.Hidden);
		}
	}

	#endregion 

	#region Work

	void PutEgg (){
		if (Time.timeScale == 0)
			return;
		if (Time.time - time >= delay) {
				if (GameStats.Stats.isGameModeA) {
					int forbidden;
					// Maps fouls to one clip index that will not be picked: 0 fouls gives 0, 1
					// gives 1, 2 gives 3, and more gives 2.
					if (GameStats.Stats.fouls == 0 )
							forbidden = 0;
					else
					if (GameStats.Stats.fouls <= 1 )
							forbidden = 1;
					else
					if (GameStats.Stats.fouls <= 2 )
						forbidden = 3;
					else
							forbidden = 2;

						int randObject = Random.Range (0, eggs.Length);
				if (eggs [randObject].tag == "Anti") {
					PutAnti (randObject);
					
				} else {
					int randClip = Random.Range(0, 4);
					// Rerolls until the clip is not the forbidden one; clips needs at least four
					// entries because indices 0 to 3 are used.
					while(randClip == forbidden)
						randClip = Random.Range(0, 4);
							bool isFind = false;
							for (int j = 0;j<deadEggs.Length;j++){
							 
							// Instantiated copies are named after the prefab with "(Clone)" added,
							// and that name ties a pooled instance to the chosen prefab.
							if (deadEggs[j]!=null && deadEggs[j].name == eggs[randObject].name+"(Clone)") {
									deadEggs[j].GetComponent<Animation>().clip = clips[randClip]; 
									deadEggs[j].SetActive (true);
									 
									// Calls Start again so the reactivated egg starts over with
									// its new clip.
									deadEggs[j].SendMessage ("Start");
								deadEggs[j] = null;
							    isFind = true;
									break;
								} 
							}
							if (!isFind){ 
								// The clip is set on the prefab's Animation before Instantiate so
								// the new instance begins with it.
								anims[randObject].clip = clips[randClip]; 
						Instantiate (eggs [randObject]);
							}
					
				} 
			} else {
				int randObject = Random.Range (0, eggs.Length);
				if (eggs [randObject].tag == "Anti")
					PutAnti (randObject);
				else {
					int randClip = Random.Range(0, 4);
					bool isFind = false;
					for (int j = 0;j<deadEggs.Length;j++){
						
						if (deadEggs[j]!=null && deadEggs[j].name == eggs[randObject].name+"(Clone)") {
							deadEggs[j].GetComponent<Animation>().clip = clips[randClip]; 
							deadEggs[j].SetActive (true);

							deadEggs[j].SendMessage ("Start");
							deadEggs[j] = null;
							isFind = true;
							break;
						} 
					}
					if (!isFind){
								anims [randObject].clip = clips [randClip]; 
						Instantiate (eggs [randObject]);
				}   } }

				time = Time.time;
			
		}
	}

	void PutAnti (int randObject){
		int[] countArr = new int[4];
		int randClip,countEggs;
		// Integer Random.Range leaves out the maximum, so mode A always spawns 1 egg and other
		// modes spawn 1 or 2.
		if (GameStats.Stats.isGameModeA)
			countEggs = Random.Range (1, 2);
		else
			countEggs = Random.Range (1, 3);
		for (int i =0;i<4;i++) {
			randClip= Random.Range (0, 4);
			// countArr marks clips already used, so eggs spawned in one call get different clips.
			while (countArr[randClip]==1)
				randClip = Random.Range (0, 4);
				bool isFind = false;
					for (int j = 0;j<deadEggs.Length;j++){
						
						if (deadEggs[j]!=null && deadEggs[j].name == eggs[randObject].name+"(Clone)") {
							deadEggs[j].transform.GetChild(0).animation.clip = clips[randClip]; 
							deadEggs[j].SetActive (true);
							   
							deadEggs[j].transform.GetChild(0).SendMessage ("Start");
							deadEggs[j] = null;
							isFind = true;
							break;
						} 
					}
				if (!isFind){
							anims [randObject].clip = clips [randClip];   
			Instantiate (eggs [randObject]);
				}
			countEggs--;
			countArr [randClip] = 1;
			if (countEggs == 0)
				return;
				
		}
	}
	void KillEgg (GameObject egg){
		egg.SetActive (false); 
		// Puts the egg in the first free slot; when all 500 are taken it is only deactivated.
		for (int i = 0; i<deadEggs.Length;i++)
			if (deadEggs[i]==null){
				deadEggs[i] = egg;
				break;
			}
	}
	void PutRabbit (){
		// Spawns the rabbit once for each higher score that has a phrase; the start value of -1
		// lets score 0 qualify.
		if (rabbitScores < GameStats.Stats.scores &&
		    				GameStats.Localization.phrases.ContainsKey (GameStats.Stats.scores)){
			Instantiate (rabbit);
			rabbitScores = GameStats.Stats.scores;
		}
	}

	void FadeIn (){
		
		if (delta > 0.015f) // limit
			return;
		
		// Delta grows on every call, so alpha falls faster over time, and the renderer is turned
		// off once alpha would drop to zero or below.
		delta += Time.unscaledDeltaTime   * 0.005f;
		Color c = rect.color;
		
		if (c.a - delta > 0) {
			c.a -= delta;
			rect.color = c;
		} else
			rect.enabled = false;
	}
	
	void FadeOut (){
		if (delta > 0)
			return;
		
		if (!isWinPlayed)
			GameStats.SoundPlayer.PlaySound ("Win");
		isWinPlayed = true;
		rect.enabled = true;
		// Alpha rises by 2.5 times the frame time per call; with 0.02 s frames that is 0.05 a
		// call, so from 0 it reaches 0.55 after about 11 calls, and the next call loads the next
		// level.
		delta = -Time.unscaledDeltaTime  * 2.5f;
		Color c = rect.color;
		
		if (c.a < 0.55) {
			c.a -= delta;
			rect.color = c;
		} else
			Application.LoadLevel (Application.loadedLevel + 1);
	}
	#endregion
}
