using UnityEngine;

namespace GameStats
{
	public class SoundPlayer {
		
		private static Transform sounds; // обьект со всеми звуками
		
		public static void PlaySound(string name) // проиграть звук
		{
			// The Sounds object is found once and kept across scene loads so playback survives
			// level changes.
			if (!sounds) // если ещё не было другого звука
			{
				sounds = GameObject.Find("Sounds").transform; // найти объект
				sounds.name = "Sounds"; // обозначить его именем Sounds
				Object.DontDestroyOnLoad(sounds); // не уничтожать, чтобы продолжал звучать
			}
			
			Transform s = sounds.FindChild(name); // найти нужный звук
			
			// These clips start 0.275 s in; a child missing under Sounds makes s null here.
			if (name == "Fall"  || name == "RabbitSpeak" || name == "Life" || name == "Glue")
				s.audio.time = 0.275f; // перемотать звук, потому что слышно как обрывается начало
			s.audio.Play(); // проиграть звук
		}
	}
}
