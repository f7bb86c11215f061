using UnityEngine;
using GameStats;

/// <summary>
/// Spawns eggs on a timer, reuses pooled ones from deadEggs, sets difficulty from the score and
/// runs level fades.
/// </summary>
public class Generator : MonoBehaviour
{
				public GameObject	rabbit;			// Зяба
				public GameObject[] eggs;	// Яйца
				public AnimationClip[] clips;
				public float time;					// Время предидущего действия
				public float delay;				// Задержка между появлениями яиц
				private int rabbitScores = -1;		// Очки на момент устанвки зайки
				private SpriteRenderer rect;
				private float delta;
				private bool isWinPlayed;	// Win plays once per fade-out

				/// <summary>
				/// Pool of returned eggs; null slots are free, and KillEgg drops an egg when all
				/// 500 are taken.
				/// </summary>
				GameObject[] deadEggs = new GameObject[500]; // старые объекты

				private Animation[] anims;		// Анимации движения яиц

				void Start ()
				{

					anims = new Animation[eggs.Length];	// Инициализируем массив анимаций

	for (int i = 0; i < eggs.Length; i++) 
	{
		// Anti eggs keep their Animation on the first child, so the clip is set there.
		if (eggs[i].tag != "Anti")
			anims[i] = eggs[i].animation;	// и анимпцмм яиц
		else
			anims[i] = eggs[i].transform.GetChild(0).animation;
	}


	rect = GetComponent<SpriteRenderer>();	// получить компонент для отображения эффекта	
	rect.enabled = true;	// включить отображение (стать видимым)
		
		// Small positive delta starts the fade-in; a negative delta is what triggers FadeOut.
		delta = 0.001f;
		Debug.Log("!!!");
	}

	void Update () // каждый кадр
	{
		FadeIn(); // вызов анимации fadein для бэкграунда
		Debug.Log(Stats.gameSpeed);
						
						// A stopped or nearly frozen game spawns nothing and skips the level fade.
						if (Stats.gameSpeed == 0 || Time.timeScale <= 0.1f) // then objects should freezy
								return;
						
					Debug.Log("!!!");

					FadeOut(); // fadeOut при переходе на следующий уровень
				
					PutEgg (); // Нарисовать следующее яйцо
						
						// Delays are set only on exact scores, so a value holds until the next
						// listed score is reached.
						if (Stats.scores < 5) {
								delay = 6;
						} else if (Stats.scores == 5) {
								delay = 3;
						} else if (Stats.scores == 25) {
								delay = 2.5f;
						} else if (Stats.scores == 50) {
								delay = 2;
						} else if (Stats.scores == 85) {
								delay = 1.5f;

						} else if (Stats.scores == 100) {
								delay = 2.5f;
								Time.timeScale = 1;
								GameStats.Stats.gameSpeed = 1;

						} else if (Stats.scores == 120) {
								delay = 2;
						} else if (Stats.scores == 150) {
								delay = 1.8f;
						} else if (Stats.scores == 185) {
								delay = 1.4f;
						} else if (Stats.scores == 200) {
								delay = 3; // new level

								// pony run
								if (Application.loadedLevel < 1){
								Time.timeScale = 1.3f;
								GameStats.Stats.gameSpeed = 1.3f;
								// Only when this level scene has not already been passed, speed
								// rises and delta = -1 starts FadeOut to the next scene.
								delta = -1;
								}
								
						} else if (Stats.scores == 225) {
								delay = 2.5f;
						} else if (Stats.scores == 250) {
								delay = 2;
						} else if (Stats.scores == 285) {
								delay = 1.5f;
						} else if (Stats.scores == 300) {
								delay = 5f;
								Time.timeScale = 1.4f;
								GameStats.Stats.gameSpeed = 1.4f;
						} else if (Stats.scores == 305) {
								delay = 2.5f;
						} else if (Stats.scores == 320) {
								delay = 1.5f;
						} else if (Stats.scores == 327) {
								delay = 5f;
						} else if (Stats.scores == 330) {
								delay = 1.5f;
						} else if (Stats.scores == 335) {
								delay = 3f;
						} else if (Stats.scores == 350) {
								delay = 1.7f;
						} else if (Stats.scores == 385) {
								delay = 1.35f;
						} else if (Stats.scores == 400) {
								delay = 4; // new level

								// pony run
								if (Application.loadedLevel < 2){
								Time.timeScale = 1.6f;
								GameStats.Stats.gameSpeed = 1.6f;
								delta = -1;
								}
								
						} else if (Stats.scores == 405) {
								delay = 3f;
						} else if (Stats.scores == 425) {
								delay = 2;
						} else if (Stats.scores == 450) {
								delay = 1.5f;
						} else if (Stats.scores == 485) {
								delay = 1.3f;
						} else if (Stats.scores == 500) {
								delay = 2f;
						} else if (Stats.scores == 525) {
								delay = 2.5f;
						} else if (Stats.scores == 585) {
								delay = 2;
						} else if (Stats.scores == 600) {
								delay = 5; // new level

								// pony run
								if (Application.loadedLevel < 3){
								Time.timeScale = 1.65f;
								GameStats.Stats.gameSpeed = 1.65f;
								delta = -1;
								}
								
						} else if(Stats.scores == 605) {
								delay = 1.5f;
						} else if (Stats.scores == 650) {
								delay = 3;
						} else if (Stats.scores == 685) {
								delay = 2;
						} else if (Stats.scores == 700) {

								delay = 4f;
								Time.timeScale = 1.65f;
								GameStats.Stats.gameSpeed = 1.65f;
						} else if (Stats.scores == 705) {
								delay = 3.5f;
						} else if (Stats.scores == 710) {
								delay = 3;
						} else if (Stats.scores == 725) {
								delay = 2;
						} else if (Stats.scores == 750) {
								delay = 1.4f;
						} else if (Stats.scores == 785) {
								delay = 2;
						} else if (Stats.scores == 800) {
								delay = 2.5f; // new level

								// pony run
								if (Application.loadedLevel < 4){
								Time.timeScale = 1.8f;
								GameStats.Stats.gameSpeed = 1.8f;
								delta = -1;
								}
								
						} else if (Stats.scores == 805) {
								delay = 1.5f;
						} else if (Stats.scores == 810) {
								delay = 2;
						} else if (Stats.scores == 825) {
								delay = 1.75f;
						} else if (Stats.scores == 850) {
								delay = 1.4f;
						}
						else if (Stats.scores == 915) {
								delay = 1.55f;
						} else if (Stats.scores == 1000) {
								
								// End of game
								Stats.scores++; // plus 1, чтобы конец игры сработал один раз
								GameObject.Find("Pause_ButtonOff").SendMessage("OnMouseDown");

								// Play cut scene
								Handheld.PlayFullScreenMovie ("Clip.mp4",
				                              Color.black,
				                              FullScreenMovieControlMode.Hidden);
						}
				}

	private void PutEgg () //	Нарисовать следующее яйцо
	{
		if (Time.timeScale == 0)	// если пауза
			return;

		// time and delay are compared on scaled Time.time, so a higher timeScale also shortens
		// real spawn gaps.
		if (Time.time - time >= delay) // если прошла задержка
		{
			if (Stats.isGameModeA)
			{
				// In mode A one colour is barred depending on fouls; with 0 fouls colour 0 is
				// barred too.
				int bannedColor;
				if (Stats.fouls == 0)
					bannedColor = 0;
				else if(Stats.fouls <= 1)
					bannedColor = 1;
				else if(Stats.fouls <= 2)
					bannedColor = 3;
				else
					bannedColor = 2;
				
				int rndObject = Random.Range(0, eggs.Length);
				if (eggs[rndObject].tag == "Anti"){
					// dead logic

					PutAnti(rndObject);

					// end
				}
				else {

				int rndColor = Random.Range(0, 4);
				// Цвет яйца не может быть запрещённым цветом
				while (rndColor == bannedColor) 
					rndColor = Random.Range(0, 4);

				// 2 dead logic
				bool f = false;
				// A pooled egg matches by clone name, so only clones of the chosen prefab are
				// reused; its slot is cleared so it is not handed out twice.
				for (int i = 0; i < deadEggs.Length; i++) {
					if (deadEggs [i]){
						if (deadEggs[i].name == eggs[rndObject].name+"(Clone)"){
							deadEggs[i].GetComponent<Animation>().clip = clips[rndColor]; // запись анимации
							deadEggs[i].SetActive(true);
							deadEggs[i].SendMessage("Start");
							deadEggs[i] = null;
							f = true;
							break;
					}
				}
			}

		if (!f){

						// Setting the clip on the prefab's animation before Instantiate makes the
						// new clone start with that clip.
						anims [rndObject].clip = clips [rndColor];	// Присваивае яйцу анимацию, которую выбрали
		
		Instantiate (eggs [rndObject]);								// Нарисовали яйцо
		}
						// end
				}
						} else
						{

				int rndObject = Random.Range(0, eggs.Length);
				if (eggs[rndObject].tag == "Anti"){
					// dead logic
					PutAnti(rndObject);
					// end
				}
				else {
				int rndColor = Random.Range(0, 4);
				
				// 2 dead logic
				bool f = false;
				for (int i = 0; i < deadEggs.Length; i++) {
					if (deadEggs [i]){
						if (deadEggs[i].name == eggs[rndObject].name+"(Clone)"){
							deadEggs[i].GetComponent<Animation>().clip = clips[rndColor]; // запись анимации
							deadEggs[i].SetActive(true);
							deadEggs[i].SendMessage("Start");
							deadEggs[i] = null;
							f = true;
							break;
						}
					}
				}
				
				if (!f){
				
				
				anims [rndObject].clip = clips [rndColor];	// Присваивае яйцу анимацию, которую выбрали
				
				Instantiate (eggs [rndObject]);								// Нарисовали яйцо
				}
				// end
						}
						}
				// Reset for every frame that gets past the delay check, whether or not an egg
				// spawned.
				time = Time.time;										// Запомнили время
				}
				}

	// Отображение анти-яиц

	private void PutAnti(int randObject)
	{
		int colorCounter;

		int[] isColorPutted = new int[4];
		isColorPutted [0] = 0;
		isColorPutted [1] = 0;
		isColorPutted [2] = 0;
		isColorPutted [3] = 0;
		int rndColor = 0;
		
		// 1-2 яйца одного типа
		
		if (Stats.isGameModeA) {
			// Integer Random.Range excludes the top, so mode A always gives 1 anti egg and mode B
			// 1 or 2.
			colorCounter = Random.Range(1, 2);
		} else {
			colorCounter = Random.Range(1, 3);
		}
		
		// Обернем в цикл, чтобы цвета яиц не повторялись
		for (int i = 0; i < 4; i++) {
	    
			// Получаем случайный цвет, который ещё не использован
			rndColor = Random.Range (0, 4);
			// Marked colours are redrawn, so a pair of anti eggs never shares a colour.
			while (isColorPutted [rndColor] == 1)
				rndColor = Random.Range (0, 4);

				// dead logic
				bool f = false;
				for (int j = 0; j < deadEggs.Length; j++) {
					if (deadEggs[j]){
						if (deadEggs[j].name == eggs[randObject].name+"(Clone)"){
					    deadEggs[j].transform.GetChild(0).animation.clip = clips[rndColor];
						deadEggs[j].SetActive(true);
						deadEggs[j].transform.GetChild(0).SendMessage("Start");
						deadEggs[j] = null;
						f = true;
						break;
						}
					}
				}
				
				if (!f){
				// end				
				anims [randObject].clip = clips [rndColor];	// Присваивае яйцу анимацию, которую выбрали
				
				Instantiate (eggs [randObject]);								// Нарисовали яйцо
				}
				colorCounter--;
				// Отметим цвет как занятый
				isColorPutted [rndColor] = 1;
				
				if (colorCounter <= 0) {
					// Выходим из цикла если нарисовали нужное колиество яиц
					return;
				}
		}
	}
	
	// Возврат яйца в пул
	void KillEgg(GameObject egg) {
		egg.SetActive (false);
		
		for (int i = 0; i < deadEggs.Length; i++) {
			if (!deadEggs[i])
		{
			deadEggs[i] = egg; // push it into deadEggs
				break;
			}
				}
	}

	private void PutRabbit ()
	{
		if (rabbitScores < Stats.scores)
						if (Localization.phrases.ContainsKey (Stats.scores)) {
								Instantiate (rabbit);
								rabbitScores = Stats.scores;
						}
		
	}

	void FadeIn()
	{
		// Fade-in ends once delta passes 0.015; delta grows each frame and alpha falls by the
		// growing delta.
		if (delta > 0.015f)
			return;

		delta += Time.unscaledDeltaTime * 0.005f;
		
		Color color = rect.color;	// скопировать цвет
		if (color.a - delta > 0)
		{
			color.a -= delta;	// сделать цвет чуть более прозрачным
			rect.color = color;	// записать цвет в спрайт
		}
		else
			rect.enabled = false;	// выключить отображение (стать невидимым)
	}


	void FadeOut()
	{
		// Runs only while delta is not positive, which the level-up branches set.
		if (delta > 0)
			return;

		if (!isWinPlayed)
			SoundPlayer.PlaySound ("Win");
		isWinPlayed = true;
		
		rect.enabled = true;	// включить отображение (стать видимым)

		// Keeping delta negative holds FadeOut active; alpha rises by about 2.5 × frame time each
		// frame.
		delta = -Time.unscaledDeltaTime * 2.5f;

		Color color = rect.color;	// скопировать цвет
		
	    // Once alpha reaches 0.55 the next scene by build index is loaded.
	    if (color.a < 0.55) {
							color.a -= delta;	// сделать цвет чуть менее прозрачным
							rect.color = color;	// записать цвет в спрайт
						} else {
								// pony run
						int lvl = Application.loadedLevel;
						Application.LoadLevel(lvl+1);
	
			}

			}
}
