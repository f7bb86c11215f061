/*
 * Mode-B counterpart of GameA without the camera sizing. It blinks child 0 in odd seconds, so the
 * two buttons alternate. A click opens the same time-freezing dialog, and OnYes loads level_1 with
 * isGameModeA false.
 */
using UnityEngine;

public class GameB : MonoBehaviour
{
	float gameSpeed;

	void Update()
	{
		// Odd truncated seconds, the opposite phase to GameA's blink.
		if(((int)Time.time) % 2 == 1 && Time.timeScale > 0)
		{
			transform.GetChild(0).gameObject.SetActive(true);
		} else {
			transform.GetChild(0).gameObject.SetActive(false);
		}
	}

	void OnMouseDown()
	{
		if(GameStats.Stats.isPaused || Time.timeScale == 0)
			return;
		if(!transform.parent.GetChild(0).gameObject.activeSelf)
		{
			transform.parent.GetChild(0).gameObject.SetActive(true);
			
			transform.GetChild(1).gameObject.SetActive(true);
			transform.GetChild(2).gameObject.SetActive(true);
			transform.GetChild(3).gameObject.SetActive(true);
			
			// Kept before Time.timeScale is zeroed, so that OnNo can resume at this speed.
			gameSpeed = GameStats.Stats.gameSpeed;
			Time.timeScale = 0;
			GameStats.Stats.gameSpeed = 0f;
			GameStats.Stats.isControlsOn = false;
		}
	}

	void OnYes()
	{
		GameStats.Stats.Zero();
		GameStats.Stats.isGameModeA = false;
		Application.LoadLevel("level_1");
	}

	void OnNo()
	{
		transform.parent.GetChild(0).gameObject.SetActive(false);
		
		transform.GetChild(1).gameObject.SetActive(false);
		transform.GetChild(2).gameObject.SetActive(false);
		transform.GetChild(3).gameObject.SetActive(false);
		
		Time.timeScale = gameSpeed;
		GameStats.Stats.gameSpeed = gameSpeed;
		GameStats.Stats.isControlsOn = true;
	}
}
