/*
 * Holds static game state shared by the egg, generator and UI scripts. Zero resets a run's speed,
 * score, fouls and controls but leaves mode, pose, pause and lastWolf unchanged.
 */
using UnityEngine;

namespace GameStats
{
	public class Stats {
		public static bool isGameModeA; // флаг режима игры A/B
		public static bool isControlsOn = true;
		public static float gameSpeed = 1f;
		public static string wolfPose = "RD";
		public static int scores; // общее количество очков
		public static int fouls; // разбитые яйца
		public static bool isPaused;
		public static GameObject lastWolf;

		public static void Zero(){
			isControlsOn = true;
			scores = 0;
			fouls = 0;
			gameSpeed = 1f;
			Time.timeScale = 1;
		}
		
	}
}
