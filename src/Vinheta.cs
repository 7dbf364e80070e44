/*
 * Plays the movie and this object's audio, then loads nextLevel once the movie stops playing.
 */
using UnityEngine;

public class Vinheta : MonoBehaviour 
{
	public MovieTexture movie;

	public string nextLevel;

	public void Start ()
	{
		movie.Play();
		audio.Play();
	}
	
	public void Update ()
	{
		if(!movie.isPlaying)
		{
			Application.LoadLevel(nextLevel);
		}
	}
}
