/*
 * Loads scenes by build index and saves the "Audio" flag that CheckSound reads after each scene
 * load.
 */
using UnityEngine;
using UnityEngine.UI;

public class B_Actions : MonoBehaviour 
{
	public GameObject loadingImage;
	
	public void LoadScene (int level)
	{
		Application.LoadLevel(level);
	}

	public void TurnOnOffAudioPrefs(int value)
	{
		PlayerPrefs.SetInt ("Audio", value);
	}
}
