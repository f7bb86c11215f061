/*
 * Result panel: at start it freezes time and shows the parent when scores is not -1, and otherwise
 * removes it. Releasing the button or pressing Escape restores time scale 1 and destroys the
 * parent.
 */
using UnityEngine;

public class OK : MonoBehaviour
{
	/// <summary>
	/// Cleared on exit, so a release counts only if the pointer stayed on the button.
	/// </summary>
	bool isPressed = false;
	void Start()
	{
		if(GameStats.Stats.scores != -1)
		{
			Time.timeScale = 0;
			transform.parent.localScale = Vector3.one;
		} else {
			Destroy(transform.parent.gameObject);
		}
	}
	void Update()
	{
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			transform.localScale = Vector3.one;
			Time.timeScale = 1;
			Destroy(transform.parent.gameObject);
		}
	}
	void OnMouseDown()
	{
		transform.localScale = Vector3.one * 0.9f;
		isPressed = true;
	}
	void OnMouseUp()
	{
		if(isPressed)
		{
			transform.localScale = Vector3.one;
			Time.timeScale = 1;
			Destroy(transform.parent.gameObject);
		}
	}
	void OnMouseExit()
	{
		transform.localScale = Vector3.one;
		isPressed = false;
	}
}
