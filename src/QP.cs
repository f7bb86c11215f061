/*
 * A click opens a fixed store search URL through the platform's URL handler.
 */
using UnityEngine;

public class QP : MonoBehaviour
{
	void OnMouseDown()
	{
		Application.OpenURL("market://search?q=pub:Syladex");
	}
}
