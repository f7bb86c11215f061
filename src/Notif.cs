/*
 * Empty MonoBehaviour whose Start and Update methods do nothing.
 */
using UnityEngine;

public class Notif : MonoBehaviour
{
	void Start ()
	{
	
	}

	void Update ()
	{
	
	}
}
