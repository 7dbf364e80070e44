/*
 * Keeps this object across scene loads until a scene with index 5 or higher loads.
 */
using UnityEngine;

public class DontDestroy : MonoBehaviour {
	
	public void Awake() 
	{
		DontDestroyOnLoad(gameObject);
	}
	
	public void OnLevelWasLoaded(int level)
	{
		if(level >= 5)
			Destroy(gameObject);
	}
}
