/*
 * Sets this object's TextMesh text to the localized menu string keyed by its name.
 */
using UnityEngine;

public class LocalizeCurrentButton : MonoBehaviour {

	void Start () {
		TextMesh tm = GetComponent<TextMesh>();
		tm.text = GameStats.Localization.menu[name];
	}
}
