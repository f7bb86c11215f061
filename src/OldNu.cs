/*
 * A click opens a fixed store page URL through the platform's URL handler.
 */
using UnityEngine;

public class OldNu : MonoBehaviour
{
	void OnMouseDown()
	{
		Application.OpenURL("market://details?id=com.selretor.wolfonfarm");
	}
}
