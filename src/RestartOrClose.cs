/*
 * Restarts the current scene, first undoing a zero timeScale, or quits the application.
 */
using UnityEngine;

public class RestartOrClose : MonoBehaviour 
{
	public void Restart()
	{
		Time.timeScale = 1;
		Application.LoadLevel(Application.loadedLevelName);
	}
	
	public void Exit()
	{
		Application.Quit();
	}
}
