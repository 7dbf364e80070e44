/*
 * Shows the loading image, then loads the scene with the given build index.
 */
using UnityEngine;

public class LoadOnClick : MonoBehaviour 
{
	public GameObject loadingImage;
	
	public void LoadScene (int level) 
	{
		loadingImage.SetActive(true);
		Application.LoadLevel(level);
	}
}
