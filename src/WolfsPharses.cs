/*
 * Loads numbered wolf lines from a text asset into a 1000-slot array indexed by number. Whenever
 * the score changes, it shows the line stored for that score in a child TextMesh for five seconds,
 * scaling this object up and then back to zero.
 */
using UnityEngine;
using System.Collections;
using GameStats;

public class WolfsPharses : MonoBehaviour
{
	// указываем текстовый файл с заготовленными реплиями: 
	// - в формате: [номер фразы][&&][текст фразы][&&]
	public TextAsset phrasesAsset;

	private string[] phrases;
	private TextMesh balloon;

	private int currentScores;
	
	private void Start()
	{
		string str = phrasesAsset.text;
		
		phrases = new string[1000];
		for (int i = 0; i < str.Length; i++)
		{
			string numberText = string.Empty;
			while (str[i] != '&')
			{
				numberText += str[i];
				i++;
			}
			// Skips the && between the number and the text.
			i += 2;

			string phraseText = string.Empty;
			while (str[i] != '&')
			{
				phraseText += str[i];
				i++;
			}
			// Skips one closing &, and the for-loop increment skips the second.
			i++;

			// Numbers must fit 0–999; a later entry with the same number overwrites the earlier
			// line.
			phrases[System.Convert.ToInt32(numberText)] = phraseText;
		}

		balloon = transform.GetChild(0).GetComponent<TextMesh>();
		// Kept hidden until a phrase is shown.
		transform.localScale = Vector3.zero;

	}
	
	private void Update()
	{
		if (GameStats.Stats.scores != currentScores)
		{
			currentScores = GameStats.Stats.scores;

			StartCoroutine(ShowPhrase(currentScores));
		}
	}

	private IEnumerator ShowPhrase(int scores)
	{
		// Scores without a phrase, negative ones or ones past the array, show nothing.
		if (scores >= 0 && scores < phrases.Length && phrases[scores] != null)
		{
			balloon.text = phrases[scores];
			transform.localScale = Vector3.one;
			
			yield return new WaitForSeconds(5);
			
			transform.localScale = Vector3.zero;			
		}
		else
		{
			yield return true;
		}
	}
}
