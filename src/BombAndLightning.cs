using UnityEngine;
using GameStats;

/// <summary>
/// Egg on a chute whose parent is moved in depth; it reports to the grandparent pool and disables
/// its parent, not itself.
/// </summary>
public class BombAndLightning : MonoBehaviour {

	GameObject egg;
	GameObject brokenEgg;
	bool isFouled; // чтобы не сработал Invoke


	void OnEnable(){
		isFouled = false; // object has been reactivated

		collider2D.isTrigger = false;
		transform.parent.position = Vector3.zero;

		if (egg == null){ 
			egg = transform.GetChild(0).gameObject;
			brokenEgg = transform.GetChild(1).gameObject;
		}
		// yellow form
		egg.SetActive (true);
		brokenEgg.SetActive (false);
	}

	// Update is called once per frame
	void Update () {

		// The egg fell when its roll animation ends uncaught; isFouled makes the fall report and
		// the Disable invoke happen once per activation.
		if (!animation.isPlaying && !isFouled) {
			transform.parent.parent.SendMessage("Fallen", transform.parent.gameObject);
			isFouled = true;
			// broken form
			egg.SetActive (false);
			brokenEgg.SetActive (true);

			Invoke ("Disable", 2.0f); // kill after animation 

		} else if (!rigidbody2D.isKinematic){
			// Once the wolf pose no longer matches this chute's clip, the egg becomes a trigger
			// and moves to z = -1, so this switch runs only once per activation.
			if (transform.parent.position.z == 0 && Stats.wolfPose!= animation.clip.name){
				collider2D.isTrigger = true;
				transform.parent.position = new Vector3(0, 0, -1);
			}
		}
	} // end of Update

	/// <summary>
	/// Setting isFouled first keeps Update from also reporting a fall for an egg already caught.
	/// </summary>
	void OnCollisionEnter2D(Collision2D collision){
		isFouled = true;
		// destroy egg then
		transform.parent.parent.SendMessage("Picked", transform.parent.gameObject); // Pool
		Disable (); // disable this object as a Parent
	}



	void Disable(){
		transform.parent.gameObject.SetActive (false);
	}




} // end of class
