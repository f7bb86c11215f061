/*
 * Swaps a button between its released look (child 0) and its pressed look (child 1) while the
 * mouse is held on its collider.
 */
using UnityEngine;

public class Conrols : MonoBehaviour
{
	GameObject pressed;
	GameObject released;
	void Start()
	{
		pressed = transform.GetChild(1).gameObject;
		released = transform.GetChild(0).gameObject;
	}
	void OnMouseDown()
	{
		pressed.SetActive(true);
		released.SetActive(false);
	}
	void OnMouseUp()
	{
		pressed.SetActive(false);
		released.SetActive(true);
	}
}
