/*
 * Lose panel: on enable it deletes the saved Scores key and shows the final score. At full x
 * scale, a click on Yes restarts level_1 with scores and fouls reset, and a click on No loads
 * ChooseTheGame.
 */
using UnityEngine;

public class advOnLose : MonoBehaviour
{
	void OnEnable()
	{
		PlayerPrefs.DeleteKey("Scores");
		transform.FindChild("FinalScores").GetComponent<TextMesh>().text = GameStats.Stats.scores.ToString();
	}

	void Update()
	{
		if((transform.localScale.x == 1.0f)&&(Input.GetMouseButtonDown(0)))
		{
			// A ray with zero direction hits only the collider under the cursor point.
			RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
			if(hit.collider)
			{
				if(hit.transform && hit.transform.name == "Yes")
				{
					GameStats.Stats.scores = 0;
					GameStats.Stats.fouls = 0;
					// Time may be frozen here, so it is reset before the level loads.
					Time.timeScale = 1;
					Application.LoadLevel("level_1");
				} else if(hit.transform && hit.transform.name == "No")
				{
					Time.timeScale = 1;
					Application.LoadLevel("ChooseTheGame");
				}
			}
		}
	}
}
