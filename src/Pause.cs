/*
 * Handles the pause button and the Escape quit dialog, and sets up each scene. Setup removes a
 * duplicate Sounds object, picks a texture by language, fits the camera to 16:9 and saves level
 * progress. After 3.5 seconds Update starts the music, and if saved progress exists it jumps to
 * that level. Pause and quit keep separate saved speeds, so closing one does not overwrite the
 * other's. A scores value of -1 disables pausing and removes the Generator.
 */
using UnityEngine;

public class Pause : MonoBehaviour
{
	/// <summary>
	/// Speed saved by the pause button or by losing focus; restored on unpause.
	/// </summary>
	private float gameSpeed;
	private float quitDialogSpeed;
	public Material device;
	public Texture ruTexture, enTexture;
	GameObject music;

	void Start()
	{
		// When a SoundsDDOL object exists, the scene's own Sounds copy is removed so only one
		// remains.
		if((GameObject.Find("SoundsDDOL") != null)&&(GameObject.Find("Sounds") != null))
		{
			Destroy(GameObject.Find("Sounds"));
		}

		GameStats.Localization.LoadLanguage();
		if(GameStats.Localization.DetectLanguage() == "Russian")
		{
			device.mainTexture = ruTexture;
		} else {
			device.mainTexture = enTexture;
		}

		if(GameStats.Stats.scores == -1)
			Destroy(GameObject.Find("Generator"));
		music = GameObject.Find("Music");

		float targetaspect = 16f / 9f;
		float windowaspect = (float)Screen.width / (float)Screen.height;
		float scaleheight = targetaspect / windowaspect;
		if(scaleheight < 1)
			scaleheight = 1;
		Camera.main.orthographicSize = 5.402f * scaleheight;

		// Every 200 points counts as a level: 600 scores store Level 3, and 0 stores Level 0.
		if((GameStats.Stats.scores > -1) && (GameStats.Stats.scores % 200 == 0))
		{
			PlayerPrefs.SetInt("Level", GameStats.Stats.scores / 200);
			PlayerPrefs.Save();
		}
	}

	void Update()
	{
		if(Time.time > 3.5f)
		{
			// Zero volume is read as music not yet started. The lines below raise it above 0 in
			// the same frame, so this branch does not repeat.
			if(music.audio.volume == 0)
			{
				music.audio.Play();
				// Resumes only when a level is saved and fewer than 3 fouls are stored.
				if((PlayerPrefs.GetInt("Level", 0) != 0)&&(PlayerPrefs.GetInt("Fouls", 0) < 3))
				{
					// A stored level of 7 would give 1400, which is capped to 800; the level index
					// is capped at 4 below.
					int score = PlayerPrefs.GetInt("Level") * 200;
					if(score > 800) 
						score = 800;
					GameStats.Stats.scores = score;
					GameStats.Stats.fouls = PlayerPrefs.GetInt("Fouls");
					GameStats.Stats.isGameModeA = (PlayerPrefs.GetInt("GameMode", 0) == 0)?true:false;
					int lvl = PlayerPrefs.GetInt("Level");
					if(lvl > 4)
						lvl = 4;
					// Loads by build index, not by scene name.
					Application.LoadLevel(lvl);
				} else {
					transform.GetChild(1).gameObject.SetActive(false);
				}
			} 
			if(GameStats.Stats.isPaused)
			{
				music.audio.volume = 0.01f;
			} else {
				music.audio.volume = 0.3f;
			}
		} 
		// Child 1 shows during the first 3.5 seconds when scores is -1. The startup branch hides
		// it if no saved level is resumed.
		if((GameStats.Stats.scores == -1)&&(Time.time < 3.5f))
		{
			transform.GetChild(1).gameObject.SetActive(true);
		}
		// Escape opens the quit dialog only while running and with no other dialog open. Its speed
		// goes in quitDialogSpeed, apart from the pause speed.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if( (Time.timeScale > 0)&&(!transform.parent.GetChild(0).gameObject.activeSelf) )
			{
				transform.GetChild(4).gameObject.SetActive(true);
				transform.GetChild(5).gameObject.SetActive(true);
				transform.GetChild(6).gameObject.SetActive(true);
				transform.parent.GetChild(0).gameObject.SetActive(true);
				// The object named adv is set to scale 1 while the dialog is open; OnNo shrinks it
				// to 0.
				GameObject.Find("adv").transform.localScale = Vector3.one;
				quitDialogSpeed = GameStats.Stats.gameSpeed;
				Time.timeScale = 0;
				GameStats.Stats.gameSpeed = 0f;
			}
		}
	}

	void OnYes()
	{
		Application.Quit();
	}

	void OnNo()
	{
		transform.GetChild(4).gameObject.SetActive(false);
		transform.GetChild(5).gameObject.SetActive(false);
		transform.GetChild(6).gameObject.SetActive(false);
		transform.parent.GetChild(0).gameObject.SetActive(false);
		GameObject.Find("adv").transform.localScale = Vector3.zero;
		Time.timeScale = quitDialogSpeed;
		GameStats.Stats.gameSpeed = quitDialogSpeed;
		// Plays the button sound and, if time now runs and scores is not -1, opens the pause menu.
		OnMouseDown();
	}

	void OnMouseDown()
	{
		GameStats.SoundPlayer.PlaySound("Button");
		if(GameStats.Stats.scores == -1)
			return;
		// Toggle: if time runs, it pauses. If time is frozen, it unpauses only when no dialog is
		// open and no WhatToDo object exists.
		if(Time.timeScale > 0)
		{
			GameStats.Stats.isPaused = true;
			gameSpeed = GameStats.Stats.gameSpeed;
			Time.timeScale = 0;
			GameStats.Stats.gameSpeed = 0;
			transform.GetChild(0).gameObject.SetActive(true);
			transform.GetChild(2).gameObject.SetActive(true);
			transform.GetChild(3).gameObject.SetActive(true);
			GameStats.Stats.isControlsOn = false;
		} else if(!(transform.parent.GetChild(0).gameObject.activeSelf)&&(GameObject.Find("WhatToDo") == null)) {
			GameStats.Stats.isPaused = false;
			Time.timeScale = gameSpeed;
			GameStats.Stats.gameSpeed = gameSpeed;
			transform.GetChild(0).gameObject.SetActive(false);
			transform.GetChild(2).gameObject.SetActive(false);
			transform.GetChild(3).gameObject.SetActive(false);
			GameStats.Stats.isControlsOn = true;
		}
	}

	/// <summary>
	/// Losing focus while running pauses like the button does. Regaining focus leaves the game
	/// paused.
	/// </summary>
	void OnApplicationFocus(bool f)
	{
		if(GameStats.Stats.scores == -1)
			return;
		if(!f && (Time.timeScale > 0))
		{
			GameStats.Stats.isPaused = true;
			gameSpeed = GameStats.Stats.gameSpeed;
			Time.timeScale = 0;
			GameStats.Stats.gameSpeed = 0;
			transform.GetChild(0).gameObject.SetActive(true);
			transform.GetChild(2).gameObject.SetActive(true);
			transform.GetChild(3).gameObject.SetActive(true);
			GameStats.Stats.isControlsOn = false;
		}
	}
}
