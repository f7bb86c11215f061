using UnityEngine;

/// <summary>
/// Plain pooled egg; its direct parent gets the Fallen and Picked messages.
/// </summary>
public class Egg : MonoBehaviour {

	GameObject egg;
	GameObject brokenEgg;
	bool isFouled; // чтобы не сработал Invoke

	
	void OnEnable(){
		isFouled = false; // object has been reactivated

		if (egg == null){ 
			egg = transform.GetChild(0).gameObject;
			brokenEgg = transform.GetChild(1).gameObject;
		}
		// yellow form
		egg.SetActive (true);
		brokenEgg.SetActive (false);
	}

	void Update () {

		// isFouled is reset in OnEnable, so a reused egg can fall again.
		if (!animation.isPlaying && !isFouled) {
			isFouled = true;
			// broken form
			egg.SetActive (false);
			brokenEgg.SetActive (true);

			transform.parent.SendMessage("Fallen", gameObject); // Pool
			Invoke ("Disable", 2.0f); // kill after animation 
		}


	}

	void OnCollisionEnter2D(Collision2D collision){

		transform.parent.SendMessage("Picked", gameObject); // Pool
		// Deactivating at once also stops Update, so a caught egg never reports a fall.
		gameObject.SetActive (false);
	}

	void Disable(){
		gameObject.SetActive (false);
	}
}
