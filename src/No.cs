/*
 * Cancel button: a click or Escape sends OnNo to the parent by name.
 */
using UnityEngine;

public class No : MonoBehaviour
{
	void OnMouseDown()
	{
		transform.parent.SendMessage("OnNo");
	}
	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
			transform.parent.SendMessage("OnNo");
	}
}
