/*
 * Confirm button: a click sends OnYes to the parent by name.
 */
using UnityEngine;

public class Yes : MonoBehaviour
{
	void OnMouseDown()
	{
		transform.parent.SendMessage("OnYes");
	}
}
