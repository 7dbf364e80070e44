/*
 * Destroys its own object on Start, removing everything it carries from the scene.
 */
using UnityEngine;

public class Parar_som : MonoBehaviour 
{
		void Start ()
		{
			Destroy (gameObject);
		}
}
