/*
 * Drives the in-level speech balloons: one TextMesh shows a single phrase at a time, with a wolf,
 * rabbit or robot-rabbit balloon behind it. The field time holds the unscaled moment the last
 * phrase appeared, and most methods speak only once timeOut has passed since then, so phrases do
 * not overwrite each other. Update clears the balloons after that timeout, rarely adds a random
 * wolf remark, saves a new high score and starts scripted dialogs at set scores. The public
 * methods are hooks for new, caught and missed items and eggs, and each picks a random line from
 * its own array.
 */
using GameStats;
using UnityEngine;
using System.Collections;

public class Phrases : MonoBehaviour 
{
	/// <summary>
	/// Unscaled time at which the current phrase appeared; every speaking method sets it, and all
	/// the timeOut checks measure from it.
	/// </summary>
	private float time;
	public float timeOut = 1.5f;
	
	private TextMesh phrase;
	private GameObject wolfBaloon;
	private GameObject rabbitBaloon;
	private GameObject roboRabbitBaloon;

	private int level;
	/// <summary>
	/// Last score seen by Update, so the record and dialog checks run once per score change rather
	/// than every frame.
	/// </summary>
	private int scores;
	/// <summary>
	/// Set once the record taunt was shown or the first record was saved silently; after that
	/// Record never speaks again in this instance.
	/// </summary>
	private bool isRecord;

	// Диалоги перед уровнями
	// В каждом диалоге 3 реплики, даже если пусто.
	private string[,] dialogs = new string[,]
	{
		{ "Заяц, я за тобой вообще-то.", "У меня здесь дел полно.", string.Empty },
		{ "Заяц, нас на съёмках ждут!", "А я решил с природой слиться!", string.Empty },
		{ "Ты чего с киностудии ушёл?", "Кинематограф – не моё.", string.Empty },
		{ "Съёмки же стоят, поехали, Заяц!", "Устал я от сериалов.", string.Empty },
		{ "Что ты здесь делаешь вообще?", "Не поверишь. Тебя дожидался.", string.Empty },
		{ "Что-то, ушастый, с тобой не так…", "Хорош галдеть – иди работай!", string.Empty },
		{ "Сам чего не работаешь? Начальство?", "Так я здесь по партийной линии!", string.Empty },
		{ "Ого… Заяц, да не тот, оказывается…", "Давно не виделись, биомасса!", string.Empty },
		{ "Ты что с Зайцем  сделал?!", "Тебя вот на него поймал.", string.Empty },
		{ "Чего тебе от меня-то надо?", "Так, старые обиды. Разобраться надо.", string.Empty },
		{ "Разобраться я тебе помогу.", "Это ты о чем?", "РАЗБЕРУ." }
	};
	
	// Реплики со Зйцем & pickUps
	private string[] newBomb = new string[]
	{
		"Это бомба, держись подальше.", "Жить надоело – лови бомбу!", "О, бомба! Сейчас тебя порвёт!", "Бомбу словишь – жизнь накрылась.", "Бомба будет стоить жизни.", "Не трогай – она заряжена!"
	};
	private string[] newLightning = new string[]
	{
		"Знакомься – 10 000 вольт!", "Электрошок заказывал?", "Осторожнее с электрикой!", "Не хватай – убьёт.", "А сейчас током стукнет!", "Мячик под напряжением!"
	};
	private string[] newHeart = new string[]
	{
		"Лови сердечко, оздоровись.", "Поймай сердечко – жизнь наладится.", "Слови сердечко, проживешь дольше.", "Хочешь жить – лови сердечко.", "Повезло, сердечко - к долголетию.", "Лови, оно тебя поправит."
	};
	private string[] newGlue = new string[]
	{
		"Поймаешь клей – замедлишь скорость.", "Лови банку – притормози конвейер.", "Устал от гонки – лови банку!", "Клей, это чтоб передохнуть.", "Клей поймаешь – сбавишь темп.", "Хочешь тормознуть? Тогда клей – тебе."
	};
	
	/// <summary>
	/// Each rabbit hint about a new item type appears at most once per instance; its flag is set
	/// only when the hint is actually shown.
	/// </summary>
	private bool isNewBomb;
	private bool isNewLightning;
	private bool isNewHeart;
	private bool isNewGlue;

	// Реплики волка
	private string[] pickedBomb = new string[]
	{
		"Ну, попробовать стоило…", "Ого… Где это я?..", "Где тут доктор?", "Всю жизнь мечтал, зараза…", "Минздрав предупреждал же…", "Ещё одну и мне хана."
	};
	private string[] pickedLightning = new string[]
	{
		"Я ж без громоотвода!", "Оно мне было надо?..", "Взбодрился, блин…", "П-п-поймал…", "Ого, подзарядился…", "Я ж не электрик!"
	};
	private string[] pickedHeart = new string[]
	{
		"Вот спасибо! Хорошо…", "Ну, теперь я МакЛауд!", "Лучше б в санаторий…", "То, что доктор прописал!..", "Ого! Ну, теперь я всех переживу!", "Спасибо, доктор – помогло!"
	};
	private string[] pickedGlue = new string[]
	{
		"О, вовремя!", "Спасибо, давно мечтал!", "Оба-на! И всё залипло.", "Как раз пора притормозить.", "О, теперь ползёт нормально.", "Клей – сила! Добавка будет?"
	};
	
	private string[] fallenBomb = new string[]
	{
		"Тьфу, блин, пронесло!", "Спасибо, нам не надо!", "Не, мне бы атомную!", "Обойдусь, я не сапер!", "К чёрту бомбу!", "Спасибо, я не заказывал!"
	};
	private string[] fallenLightning = new string[]
	{
		"Это не моё.", "Обойдусь.", "А мне и не хотелось!", "Чуть не поймал…", "Ого, да ну его!", "Мне такое не надо!"
	};
	private string[] fallenHeart = new string[]
	{
		"Нет жизни – и ну её.", "Жизни нет, но я привык.", "Не везёт чего-то с жизнью.", "Ну, не моя, видно.", "Жизнь – мимо, как обычно…", "Вся жизнь мимо кассы…"
	};
	private string[] fallenGlue = new string[]
	{
		"Клей – не наш выбор.", "Я не по клею.", "Спасибо,  лучше бы пива!", "Клей - для слабаков.", "А мы простых путей не ищем!", "Откажусь – сами нюхайте."
	};
	/// <summary>
	/// Row is the level index chosen in FallenEgg, 12 columns each: in rows 0–2 columns 0–5 are
	/// rabbit lines and 6–11 wolf lines; rows 3 and 4 hold blank placeholders in columns 0–5, which
	/// FallenEgg never picks.
	/// </summary>
	private string[,] fallenEgg = new string[,]
	{
		{ // level 1
			"Поаккуратнее с яйцами!", "Свои бей, а не народные!", "Останешься без зарплаты.", "Криволапый ты, Волк.", "Опять яичница!", "Вредитель ты.", "Да что ж такое?!", "Скользкое, зараза…", "В отпуск мне надо…", "Яиц – мильён, а лапы - две!", "Да отключите ж яйцемёт!…", "Всё... Конец петушку."
		},
		{ // level 2
			"Угробишь урожай!", "Лапы не оттуда ростут.", "Экономь продукты!", "Без прибыли останемся!", "Хана продовольствию…", "Ты – убийца овощей.", "Да что ж такое?!", "Скользкие, зараза…", "В отпуск мне надо…", "Всё! Хочу на пенсию!", "Что-то я устал…", "Ляп…"
		},
		{ // level 3
			"Даёшь стране угля!", "Стахановец ты никакой.", "Двигайся быстрее!", "Идёшь на рекорд!", "Медаль тебе не светит.", "Убьют тебя шахтеры…", "Уволюсь я отсюдова…", "Сдохну в забое.", "И откуда столько?!", "Тонной больше, тонной меньше…", "Угольком привалило…", "Уголь – не моё призванье."
		},
		{ // level 4
			" ", " ", " ", " ", " ", " ",
			"Стекляшки кругом…", "Оп… Была колбочка.", "Разбил анализы…", "Бей посуду, я плачу!..", "Ну, бывает…", "Задолбала химия."
		},
		{ // level 5
			" ", " ", " ", " ", " ", " ",
			"Опять мимо.", "Многовато будет!", "Я не по запчастям…", "Лишняя деталька…", "Прицел сбился.", "Я вам не робот!"
		}
	};


	private void Start()
	{
		// Child order is fixed: 0 wolf balloon, 1 rabbit balloon, 2 robot-rabbit balloon, 3 the
		// text.
		wolfBaloon = transform.GetChild(0).gameObject;
		rabbitBaloon = transform.GetChild(1).gameObject;
		roboRabbitBaloon = transform.GetChild(2).gameObject;
		
		phrase = transform.GetChild(3).GetComponent<TextMesh>();

		// Starting at minus timeOut makes the first idle check pass at once, so nothing waits on a
		// phrase that was never shown.
		time = -timeOut;
	}
	
	private void Update()
	{
		// While the time scale is zero nothing runs here, including the score, record and dialog
		// checks.
		if (Time.timeScale == 0)
		{
			return;
		}
		
		// Idle branch: once the current phrase has been up for timeOut, everything is hidden, and
		// this repeats every frame while idle.
		if (Time.unscaledTime - time > timeOut)
		{
			phrase.text = string.Empty;
			wolfBaloon.SetActive(false);
			rabbitBaloon.SetActive(false);
			roboRabbitBaloon.SetActive(false);

			// The integer Random.Range excludes its upper bound, so this is a 1 in 4000 chance per
			// idle frame.
			if (Random.Range(0, 4000) == 5)
			{
				Emotion();
			}
		}

		if (GameStats.Stats.scores != scores) 
		{
			// A missing Record key reads as 0, so any positive score beats it.
			if (GameStats.Stats.scores > PlayerPrefs.GetInt("Record", 0)) 
			{
				// With no stored record yet, the first best score is saved without a message, and
				// isRecord then blocks any later record taunt.
				if (PlayerPrefs.HasKey("Record"))
				{
					Record();
				}
				else 
				{
					isRecord = true;
				}
					PlayerPrefs.SetInt("Record", GameStats.Stats.scores);
			}

			// Exact matches only: a dialog starts only if the score lands on its value, and some
			// also need a particular scene. Example: score 200 in scene level_2 starts dialog 2;
			// the same score in another scene starts nothing.
			if (GameStats.Stats.scores == 3) 
			{
				StartCoroutine(Dialog(0));
			}
			else if (GameStats.Stats.scores == 100) 
			{
				StartCoroutine(Dialog(1));
			}
			else if (GameStats.Stats.scores == 200 && Application.loadedLevelName == "level_2") 
			{
				StartCoroutine(Dialog(2));
			}
			else if (GameStats.Stats.scores == 300) 
			{
				StartCoroutine(Dialog(3));
			}
			else if (GameStats.Stats.scores == 400 && Application.loadedLevelName == "level_3")
			{
				StartCoroutine(Dialog(4));	
			}
			else if (GameStats.Stats.scores == 550) 
			{
				StartCoroutine(Dialog(5));
			}
			else if (GameStats.Stats.scores == 600 && Application.loadedLevelName == "level_4")
			{
				StartCoroutine(Dialog(6));
			}
			else if (GameStats.Stats.scores == 800 && Application.loadedLevelName == "level_5")
			{
				StartCoroutine(Dialog(7));
			}
			else if (GameStats.Stats.scores == 850) 
			{
				StartCoroutine(Dialog(8));
			}
			else if (GameStats.Stats.scores == 900) 
			{
				StartCoroutine(Dialog(9));
			}
			else if (GameStats.Stats.scores == 910) 
			{
				StartCoroutine(Dialog(10));
			}
			// Stored after the checks so the same score does not start its dialog again on the
			// next frame.
			scores = GameStats.Stats.scores;
		}
	}


	/// <summary>
	/// Shows the rabbit's record taunt once, and only when no other phrase is on screen.
	/// </summary>
	public void Record() 
	{
		if (!isRecord && Time.unscaledTime - time > timeOut )
		{
			Activate(rabbitBaloon);
			phrase.text = "Ха-ха, Волк, рекорд! РЕКО-О-ОРД!!!";
			time = Time.unscaledTime;
			isRecord = true;
		}
	}
	
	/// <summary>
	/// Plays row i of dialogs line by line, each after the previous phrase has been up for timeOut;
	/// even columns are the wolf, odd ones the rabbit, and empty strings show nothing and leave
	/// time unchanged.
	/// </summary>
	private IEnumerator Dialog(int i) 
	{
		for (int j = 0; j < 3; j++)
		{
			while (Time.unscaledTime - time < timeOut )
			{
				// WaitForSeconds counts scaled time while the test uses unscaled time, so the
				// while re-tests after each wait. Example: timeOut 1.5, last phrase at 10.0, now
				// 10.4, so it waits 1.1 s.
				yield return new WaitForSeconds(timeOut - Time.unscaledTime + time);
			}
			
			if (dialogs[i, j] != string.Empty && j % 2 == 0) 
			{
				Activate(wolfBaloon);
				phrase.text = dialogs[i, j];
				time = Time.unscaledTime;
			}
			else if (dialogs[i, j] != string.Empty)
			{
				Activate(rabbitBaloon);
				phrase.text = dialogs[i, j];
				time = Time.unscaledTime;
			}
		}
	}
	
	/// <summary>
	/// Shown once per instance; if a phrase is still up, the hint is dropped and a later call can
	/// still show it.
	/// </summary>
	public void NewBomb()
	{
		if (isNewBomb) return;
		
		if (Time.unscaledTime - time > timeOut ) {
			Activate(rabbitBaloon);
			int r = Random.Range(0, newBomb.Length);
			phrase.text = newBomb[r];
			time = Time.unscaledTime;
			isNewBomb = true;
		}
	}
	
	public void NewLightning()
	{
		if (isNewLightning) return;

		if (Time.unscaledTime - time > timeOut ) {
			Activate(rabbitBaloon);
			int r = Random.Range(0, newLightning.Length);
			phrase.text = newLightning[r];
			time = Time.unscaledTime;
			isNewLightning = true;
		}
	}
	
	public void NewHeart() 
	{
		if (isNewHeart) return;

		if (Time.unscaledTime - time > timeOut ) {
			Activate(rabbitBaloon);
			int r = Random.Range(0, newHeart.Length);
			phrase.text = newHeart[r];
			time = Time.unscaledTime;
			isNewHeart = true;
		}
	}
	
	public void NewGlue()
	{
		if (isNewGlue) return;

		if (Time.unscaledTime - time > timeOut )
		{
			Activate(rabbitBaloon);
			int r = Random.Range(0, newGlue.Length);
			phrase.text = newGlue[r];
			time = Time.unscaledTime;
			isNewGlue = true;
		}
	}
	
	/// <summary>
	/// Catching a bomb interrupts any phrase on screen, since neither this nor PickedLightning
	/// checks the timeout.
	/// </summary>
	public void PickedBomb()  
	{
		Activate(wolfBaloon);
		int r = Random.Range(0, pickedBomb.Length);
		phrase.text = pickedBomb[r];
		time = Time.unscaledTime;
	}
	
	public void PickedLightning() 
	{
		Activate(wolfBaloon);
		int r = Random.Range(0, pickedLightning.Length);
		phrase.text = pickedLightning[r];
		time = Time.unscaledTime;
	}
	
	/// <summary>
	/// Unlike bomb and lightning, heart and glue lines are skipped while another phrase is still
	/// up.
	/// </summary>
	public void PickedHeart()
	{
		if (Time.unscaledTime - time > timeOut) 
		{
			Activate(wolfBaloon);
			int r = Random.Range(0, pickedHeart.Length);
			phrase.text = pickedHeart[r];
			time = Time.unscaledTime;
		}
	}
	
	public void PickedGlue()
	{
		if (Time.unscaledTime - time > timeOut) 
		{
			Activate(wolfBaloon);
			int r = Random.Range(0, pickedGlue.Length);
			phrase.text = pickedGlue[r];
			time = Time.unscaledTime;
		}
	}

	public void FallenBomb() 
	{
		// Range(0, 15) yields 0 to 14, so only 1 call in 15 gets past this; the heart and glue
		// versions below pass 1 call in 2.
		if (Random.Range(0, 15) > 0) return;
		
		if (Time.unscaledTime - time > timeOut ) 
		{
			Activate(wolfBaloon);
			int r = Random.Range(0, fallenBomb.Length);
			phrase.text = fallenBomb[r];
			time = Time.unscaledTime;
		}
	}
	
	public void FallenLightning() 
	{
		if (Random.Range(0, 15) > 0) return;
		
		if (Time.unscaledTime - time > timeOut ) 
		{
			Activate(wolfBaloon);
			int r = Random.Range(0, fallenLightning.Length);
			phrase.text = fallenLightning[r];
			time = Time.unscaledTime;
		}
	}
	
	public void FallenHeart() 
	{
		if (Random.Range(0, 2) > 0) return;

		if (Time.unscaledTime - time > timeOut ) 
		{
			Activate(wolfBaloon);
			int r = Random.Range(0, fallenHeart.Length);
			phrase.text = fallenHeart[r];
			time = Time.unscaledTime;
		}
	}
	
	public void FallenGlue() 
	{
		if (Random.Range(0, 2) > 0) return;

		if (Time.unscaledTime - time > timeOut) 
		{
			Activate(wolfBaloon);
			int r = Random.Range(0, fallenGlue.Length);
			phrase.text = fallenGlue[r];
			time = Time.unscaledTime;
		}
	}
	
	/// <summary>
	/// Always speaks, with no timeout check, replacing whatever phrase is on screen.
	/// </summary>
	public void FallenEgg() 
	{
		// A scene name other than level_1 to level_5 falls back to row 0.
		int level = 0;
		
		if (Application.loadedLevelName == "level_1")
		{
			level = 0;
		}
		else if (Application.loadedLevelName == "level_2")
		{
			level = 1;
		}
		else if (Application.loadedLevelName == "level_3")
		{
			level = 2;
		}
		else if (Application.loadedLevelName == "level_4")
		{
			level = 3;
		}
		else if (Application.loadedLevelName == "level_5")
		{
			level = 4;
		}
		
		// Rows 0–2 pick any of the 12 columns, the first six spoken by the rabbit; rows 3 and 4
		// pick only columns 6–11, the wolf lines, skipping the blank placeholders. Example: in
		// level_2, r = 3 shows a rabbit line and r = 8 a wolf line.
		if (level < 3)
		{
			int r = Random.Range(0, 12);
			if (r < 6) 
			{
				Activate(rabbitBaloon);
			} 
			else 
			{
				Activate(wolfBaloon);
			}
			phrase.text = fallenEgg[level, r];
		}
		else 
		{
			int r = Random.Range(6, 12);

			Activate(wolfBaloon);
			phrase.text = fallenEgg[level, r];
		}
		
		// Restarting the timer keeps this line up for a full timeOut before Update clears it.
		time = Time.unscaledTime;
	}
	
	private string[] emotion = new string[]
	{
		"Во дела…", "Блин морской!", "Ёжкин кот…", "Японский городовой!", "Что за дела?!", "Тудыть твою…", "За что?!", "З-зараза!", "Надоело!", "Уволюсь я отсюдова…", "П-п-поймал…", "Поехали домой, Заяц!"
	};
	private void Emotion() 
	{
		// Random remarks start only once the score reaches 6.
		if (GameStats.Stats.scores < 6) return;
		
		Activate(wolfBaloon);
		int r = Random.Range(0, emotion.Length);
		phrase.text = emotion[r];
		time = Time.unscaledTime;
	}
	
	/// <summary>
	/// Shows exactly one balloon; in scene level_5 a rabbit request is redirected to the robot
	/// rabbit, so callers never pick that balloon directly.
	/// </summary>
	private void Activate(GameObject obj)
	{
		wolfBaloon.SetActive(false);
		rabbitBaloon.SetActive(false);
		roboRabbitBaloon.SetActive(false);
		
		if (Application.loadedLevelName == "level_5" && obj == rabbitBaloon)
		{
			obj = roboRabbitBaloon;
		}
		
		obj.SetActive(true);
	}
}
