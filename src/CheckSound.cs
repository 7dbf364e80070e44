/*
 * Keeps its object across scene loads and, after each load, enables the main camera's
 * AudioListener only when the saved "Audio" pref equals 1.
 */
using UnityEngine;

public class CheckSound : MonoBehaviour 
{
	public void Awake() 
	{
		DontDestroyOnLoad(gameObject);
	}
	
	public void OnLevelWasLoaded(int level)
	{
		int audioPref = PlayerPrefs.GetInt("Audio");
		
		Camera mainCamera = Camera.main;
		
		if(mainCamera != null)
		{
			AudioListener al = mainCamera.GetComponent<AudioListener>();

			if(al != null)
				al.enabled = (audioPref == 1);
		}
	}
}
