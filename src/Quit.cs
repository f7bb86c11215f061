/*
 * Escape, while dialogGround is hidden, shows every child plus dialogGround, or hides the children
 * if child 0 already shows. OnYes quits the app and OnNo hides everything.
 */
using UnityEngine;

public class Quit : MonoBehaviour
{
	public GameObject dialogGround;

	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape) && (!dialogGround.activeSelf))
		{
			bool f = false;
			// Child 0's state sets the direction for all children.
			if(!transform.GetChild(0).gameObject.activeSelf)
			{
				f = true;
			}
			for(int i = 0; i < transform.childCount; i++)
			{
				transform.GetChild(i).gameObject.SetActive(f);
			}
			dialogGround.SetActive(f);
		}
	}

	void OnYes()
	{
		Application.Quit();
	}

	void OnNo()
	{
		for(int i = 0; i < transform.childCount; i++)
		{
			transform.GetChild(i).gameObject.SetActive(false);
		}
		dialogGround.SetActive(false);
	}
}
