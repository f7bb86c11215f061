/*
 * Mute toggle kept in the Volume preference. Each click flips it by 1 − v, and the listener volume
 * and the soundSwitcherOn indicator follow it.
 */
using UnityEngine;

public class SoundButton : MonoBehaviour
{
	public GameObject soundSwitcherOn;
	void Start()
	{
		AudioListener.volume = PlayerPrefs.GetFloat("Volume", 1);
		if(PlayerPrefs.GetFloat("Volume", 1) == 1)
		{
			soundSwitcherOn.SetActive(true);
		} else {
			soundSwitcherOn.SetActive(false);
		}
	}
	void OnMouseDown()
	{
		GameStats.SoundPlayer.PlaySound("TurnOn");
		// 1 becomes 0 and 0 becomes 1. Any stored value other than exactly 1 leaves the indicator
		// off.
		PlayerPrefs.SetFloat("Volume", 1 - PlayerPrefs.GetFloat("Volume", 1));
		if(PlayerPrefs.GetFloat("Volume") == 1)
		{
			soundSwitcherOn.SetActive(true);
		} else {
			soundSwitcherOn.SetActive(false);
		}
		AudioListener.volume = PlayerPrefs.GetFloat("Volume");
	}
}
