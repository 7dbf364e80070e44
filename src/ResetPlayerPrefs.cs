/*
 * Saves the "Audio" pref as 1 on quit, so audio starts enabled on the next launch.
 */
using UnityEngine;

public class ResetPlayerPrefs : MonoBehaviour {
	
	public void OnApplicationQuit()
	{
		PlayerPrefs.SetInt ("Audio", 1);
	}
}
