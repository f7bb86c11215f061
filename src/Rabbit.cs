using UnityEngine;

using GameStats;

/// <summary>
/// Plays the rabbit's opening line from Localization.phrases indexed by the current score, then
/// hides it after textDelay and plays "Rabbit2".
/// </summary>
public class Rabbit : MonoBehaviour
{
	// текст реплики
	private TextMesh rabbitsReplica;

	// облако для текста реплики
	private Transform rabbitsBaloon;

	// анимация зайца
	private Animation anim;

	// для отображения реплики в начале уровня (через 1 секунду после проигрывания анимации) 
	private float time;
	public float textDelay = 2f;
	
	private int scores = -1;
	
	private void Start()
	{
		anim = GetComponent<Animation>();

		// чтобы не показывалась реплика на первом уровне, убеждаемся, что GameStats.Stats.scores != -1 (изначально)	
		scores = GameStats.Stats.scores;

		rabbitsReplica = GameObject.Find("RabbitsPhrase").GetComponent<TextMesh>();
		rabbitsBaloon = GameObject.Find("RabbitBaloon").GetComponent<Transform>();

		// при инициализации обнуляем строку
		rabbitsReplica.text = string.Empty;
	}
	
	private void Update()
	{
		if (GameStats.Stats.isPaused) return;

		// time is -1 once the line has been hidden, which stops counting and blocks showing the
		// line again.
		if (time >= 0f)
		{
			time += Time.unscaledDeltaTime;
		}

		// активация текста реплики и облака в начале уровня
		if (!anim.isPlaying && rabbitsReplica.text == string.Empty && time > -1f && scores != -1)
		{
			// Any other score must be a key of Localization.phrases.
			rabbitsReplica.text = GameStats.Localization.phrases[scores];
			GameStats.SoundPlayer.PlaySound("RabbitSpeak");
			rabbitsBaloon.localScale = Vector3.one;
			time = 0;
		}
		else if (time > 0f && time >= textDelay)
		{
			rabbitsReplica.text = string.Empty;
			rabbitsBaloon.localScale = Vector3.zero;

			anim.clip = anim.GetClip("Rabbit2");
			anim.Play();
			time = -1;
		}
	}
}
