/*
 * Shows remaining lives as three children that follow Stats.fouls. A new foul makes child 2 - f
 * blink every half second of unscaled time for two seconds, then hides it. A drop in fouls shows
 * children 0 through 2 - f at once.
 */
using UnityEngine;
using GameStats;

public class Fouls : MonoBehaviour {
				private float t;
				private int f = 3;
				
				void Update () {
								if (f > Stats.fouls) {
												f = Stats.fouls;
												
												for (int i = 0; i <= 2 - f; i++) {
														transform.GetChild (i).gameObject.SetActive (true);
												}
										
								} else if (f < Stats.fouls && t < 2f && f < 3) {
												t += Time.unscaledDeltaTime;
			
												if ((int)(t / 0.5f) % 2 == 1) {
																transform.GetChild (2 - f).gameObject.SetActive (true);
												} else {
																transform.GetChild (2 - f).gameObject.SetActive (false);
												}
								} else if (f < Stats.fouls && t >= 2f) {
												t = 0;
												transform.GetChild (2 - f).gameObject.SetActive (false);
												f++;
								}
				}
}
