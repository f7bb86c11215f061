/*
 * Runs a life-restoring bonus egg. If it is not caught, it breaks and is pooled through the
 * Generator a second later. If caught, it removes the foul marker matching the current count,
 * lowers fouls without going below zero, saves progress and pools itself at once. Start runs again
 * when the Generator reactivates it, which resets the state.
 */
using UnityEngine;
using GameStats;

public class HealthBonusEgg : MonoBehaviour {

	Transform brokenEgg;
	Transform egg;
	Animation anim;
	bool isFouled; // broken state already handled
	
	// Use this for initialization
	void Start () {
		isFouled = false;
		transform.GetChild (0).gameObject.SetActive (true);
		transform.GetChild (1).gameObject.SetActive (false);
		anim = GetComponent<Animation> ();
		egg = transform.GetChild (0);
		brokenEgg = transform.GetChild (1);
		GameObject.Find ("Scores").GetComponent<TextMesh> ().text = Stats.scores.ToString ();
	}
	
	// Update is called once per frame
	void Update () {
		// isFouled keeps the fall sound and the KillMe invoke to one per Start.
		if (!anim.isPlaying && !isFouled) {
			SoundPlayer.PlaySound ("Fall");
			egg.gameObject.SetActive (false);
			brokenEgg.gameObject.SetActive (true);
			Invoke ("KillMe", 1.0f);
			isFouled = true;
		}
	}

	void KillMe(){
		GameObject.Find ("Generator").SendMessage ("KillEgg", gameObject);
	}

	void OnCollisionEnter2D(Collision2D collision){
		SoundPlayer.PlaySound("Life");

		if (Stats.fouls == 1) {
						Destroy (GameObject.FindGameObjectWithTag ("First Foul"));
		} else if (Stats.fouls == 2) {
						Destroy (GameObject.FindGameObjectWithTag ("Second Foul"));
		} else if (Stats.fouls == 3) {
						Destroy (GameObject.FindGameObjectWithTag ("Third Foul"));
		}
		if (Stats.fouls > 0) {
			Stats.fouls--;
		}

		// Integer division stores the level reached, so 450 scores saves 2. Fouls are saved after
		// the decrement, and mode A is stored as 0.
		PlayerPrefs.SetInt("Level", Stats.scores/200);
		PlayerPrefs.SetInt("Fouls", Stats.fouls);
		PlayerPrefs.SetInt ("GameMode", Stats.isGameModeA ? 0 : 1);
		PlayerPrefs.Save ();

		KillMe ();
	}

}
