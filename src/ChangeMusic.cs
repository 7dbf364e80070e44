/*
 * Switches this object's AudioSource to level2Music and plays it when scene index 2 loads.
 */
using UnityEngine;

public class ChangeMusic : MonoBehaviour {
	
	public AudioClip level2Music;
	AudioSource source;

	void Awake()
	{
		source = GetComponent<AudioSource>();
	}

	void OnLevelWasLoaded(int level)
	{
		if(level == 2)
		{
			source.clip = level2Music;
			source.Play();
		}
	}
}
