/*
 * Works as the mode-A button: it blinks its first child in even seconds, and a click opens a
 * confirmation dialog that freezes time. OnYes resets the stats and starts level_1 in mode A. OnNo
 * hides the dialog and restores the saved speed. Nothing here calls either of them; they are
 * reached by name, the way Yes and No send to their parent.
 */
using UnityEngine;

public class GameA : MonoBehaviour
{
	/// <summary>
	/// Speed in effect when the dialog opened. OnNo writes it back to Time.timeScale and GameStats.
	/// </summary>
	float gameSpeed;

	void Start()
	{
		float targetaspect = 16f / 9f;
		float windowaspect = (float)Screen.width / (float)Screen.height;
		// Target aspect over window aspect. For example, a 4:3 window gives 1.778/1.333 ≈ 1.33, so
		// the size grows to about 7.2 and the 16:9 width still fits; wider windows clamp to 1.
		float scaleheight = targetaspect / windowaspect;
		if(scaleheight < 1)
			scaleheight = 1;
		Camera.main.orthographicSize = 5.402f * scaleheight;
	}

	void Update()
	{
		// Truncated seconds: child 0 shows in seconds 0–1, hides in 1–2, and stays hidden while
		// time is frozen.
		if(((int)Time.time) % 2 == 0 && Time.timeScale > 0)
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
		// An active child 0 on the parent means a dialog is already up, so no second one is
		// opened.
		if(!transform.parent.GetChild(0).gameObject.activeSelf)
		{
			transform.parent.GetChild(0).gameObject.SetActive(true);
			
			transform.GetChild(1).gameObject.SetActive(true);
			transform.GetChild(2).gameObject.SetActive(true);
			transform.GetChild(3).gameObject.SetActive(true);
			
			// Saved before the speed is zeroed; otherwise OnNo would restore 0.
			gameSpeed = GameStats.Stats.gameSpeed;
			Time.timeScale = 0;
			GameStats.Stats.gameSpeed = 0f;
			GameStats.Stats.isControlsOn = false;
		}
	}

	void OnYes()
	{
		GameStats.Stats.Zero();
		GameStats.Stats.isGameModeA = true;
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
