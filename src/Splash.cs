/*
 * Shows the splash for three seconds, then either resumes saved progress or opens the game-mode
 * choice. A saved score is rounded down to the start of its band, 200, 400, 600 or 800, and
 * restored together with the saved fouls and game mode before the matching level loads.
 */
using UnityEngine;

using System.Collections;

public class Splash : MonoBehaviour
{
	private void Start()
	{
		StartCoroutine(LoadLvl());
	}
	
	private IEnumerator LoadLvl()
	{
		// демонстрация сплэш-картинки
		yield return new WaitForSeconds(3f);

		// проверка, не проходил ли пользователь какие-либо игровые сессии, и если да, то в каком игровом режиме (сюжетном /бесконечном);
		if (PlayerPrefs.HasKey("Scores")) 
		{
			int scores = PlayerPrefs.GetInt("Scores");
			
			// Example: a saved 530 becomes 400 and loads Level_3, while a save under 200 goes to
			// the mode choice.
			if (scores >= 200 && scores < 400 )
			{
				GameStats.Stats.scores = 200;
				GameStats.Stats.fouls = PlayerPrefs.GetInt("Fouls");
				// A stored GameMode of 0 means mode A; a missing key also reads as 0.
				GameStats.Stats.isGameModeA = PlayerPrefs.GetInt("GameMode") == 0 ? true : false;
				Application.LoadLevel("Level_2");
			}
			else if (scores >= 400 && scores < 600 )
			{
				GameStats.Stats.scores = 400;
				GameStats.Stats.fouls = PlayerPrefs.GetInt("Fouls");
				GameStats.Stats.isGameModeA = PlayerPrefs.GetInt("GameMode") == 0 ? true : false;
				Application.LoadLevel("Level_3");
			}
			else if (scores >= 600 && scores < 800)
			{
				GameStats.Stats.scores = 600;
				GameStats.Stats.fouls = PlayerPrefs.GetInt("Fouls");
				GameStats.Stats.isGameModeA = PlayerPrefs.GetInt("GameMode") == 0 ? true : false; 
				Application.LoadLevel("Level_4");
			}
			else if (scores >= 800)
			{
				GameStats.Stats.scores = 800;
				GameStats.Stats.fouls = PlayerPrefs.GetInt("Fouls");
				GameStats.Stats.isGameModeA = PlayerPrefs.GetInt("GameMode") == 0 ? true : false; 
				Application.LoadLevel("Level_5");
			}
			else 
			{
				Application.LoadLevel("ChooseTheGame");
			}
		}	
		else
		{
			// переход к окну выбора режима игры
			Application.LoadLevel("ChooseTheGame");
		}

	}
}
