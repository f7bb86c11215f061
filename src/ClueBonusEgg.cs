/*
 * Runs a bonus egg that falls along its animation. If the animation ends uncaught, the egg breaks
 * and a second later asks the Generator to pool it. A catch slows the game for a while before
 * pooling it. Start doubles as the reset when the Generator reactivates a pooled egg and sends it
 * Start again.
 */
using UnityEngine;
using GameStats;

public class ClueBonusEgg : MonoBehaviour {

	Transform brokenEgg;

	Transform egg;

	Animation anim;

	bool slowed;

	public float stunTime = 2f;
	public float destroyDelay = 0.3f;

	// Use this for initialization
	void Start () {
		transform.GetChild (0).gameObject.SetActive (true);
		transform.GetChild (1).gameObject.SetActive (false);
		transform.GetChild (2).gameObject.SetActive (false);
		anim = GetComponent<Animation> ();
		egg = transform.GetChild (0);
		brokenEgg = transform.GetChild (1);
		GameObject.Find ("Scores").GetComponent<TextMesh> ().text = Stats.scores.ToString ();
	}
	
	// Update is called once per frame
	void Update () {
		// The egg child acts as a once-only guard: after a break or a catch it is inactive, so a
		// stopped animation cannot start a second fall.
		if (!anim.isPlaying && egg.gameObject.activeSelf) {
			SoundPlayer.PlaySound ("Fall");
			egg.gameObject.SetActive (false);
			brokenEgg.gameObject.SetActive (true);
			Invoke ("KillMe", 1.0f);	
		}
	}

	void OnCollisionEnter2D(Collision2D collision){
		

		SoundPlayer.PlaySound("Glue");

		Invoke("TimeScaleDown", 0);
		// The delay is taken from the time scale before any slowing: at 1.3 it is 7.5 × 0.75 =
		// 5.625 s, and at 1.0 it is 3.375 s.
		Invoke("TimeScaleUp", 7.5f * (Time.timeScale - 0.55f));
		Invoke("KillMe", 7.5f * (Time.timeScale - 0.55f));
		
		egg.gameObject.SetActive (false);

		Transform child = transform.GetChild (2);
		child.gameObject.SetActive(true);



		// animation
		anim.Stop();
		
		// обнуление трансформы
		transform.position = Vector3.zero;  
		transform.rotation = Quaternion.identity;
	}

	void KillMe(){
		GameObject.Find ("Generator").SendMessage ("KillEgg", gameObject);
	}

	void TimeScaleDown(){

		// Slows only above 1; TimeScaleUp gives back only what was taken here.
		slowed = Time.timeScale > 1;
		if (slowed){
			Time.timeScale -= 0.55f; // прибавить замедление
			GameStats.Stats.gameSpeed -= 0.55f;
		}
	}
	
	void TimeScaleUp(){
		if (slowed){
			Time.timeScale += 0.55f;
			GameStats.Stats.gameSpeed += 0.55f;
		}
	}


}
