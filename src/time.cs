/*
 * Waits temp seconds after Start, then loads the scene named by next.
 */
using System.Collections;
using UnityEngine;

public class time : MonoBehaviour 
{
	public float temp;
	
	public string next;
	
	public IEnumerator Start () 
	{
		yield return new WaitForSeconds(temp);
		Application.LoadLevel(next);
	}
}
