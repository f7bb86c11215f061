/*
 * Rating prompt: each start counts a launch and keeps the prompt only on launches 3, 15 and 50.
 * Yes sets the counter to -10000, which pushes those counts about ten thousand launches away, then
 * opens a store page. No or Escape just closes the prompt.
 */
using UnityEngine;

public class vote : MonoBehaviour
{
	GameObject wolf, fouls;

	void Start()
	{
		PlayerPrefs.SetInt("Launches", PlayerPrefs.GetInt("Launches") + 1);
		if( (PlayerPrefs.GetInt("Launches") == 3) || 
			(PlayerPrefs.GetInt("Launches") == 15) ||
			(PlayerPrefs.GetInt("Launches") == 50) )
		{
			transform.localScale = Vector3.one;
		} else {
			Destroy(gameObject);
		}
	}

	void Update()
	{
		if(Input.GetMouseButtonDown(0) || Input.GetKeyDown(KeyCode.Escape))
		{
			// Escape also casts a ray at the current mouse position; on a miss, the Escape check
			// below still closes the prompt.
			RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
			if(hit.transform && hit.transform.name == "vote_y")
			{
				PlayerPrefs.SetInt("Launches", -10000);
				Application.OpenURL("market://details?id=com.Selretor.NewPogodi");
				Destroy(gameObject);
			} else if((hit.transform && hit.transform.name == "vote_n")||Input.GetKeyDown(KeyCode.Escape)) {
				Destroy(gameObject);
			}
		}
	}
}
