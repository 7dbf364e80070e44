/*
 * Reads the horizontal and vertical axes each frame, passes them to the Animator as floats and
 * moving flags, and sets the Rigidbody2D velocity from their direction.
 */
using UnityEngine;

public class SimpleMove : MonoBehaviour 
{
	/// <summary>
	/// Speed in units per second, the same for every nonzero input.
	/// </summary>
	public float moveSpeed = 2;
	private Rigidbody2D body;
	private Animator anim;

	public void Awake ()
	{
		body = GetComponent<Rigidbody2D>();
		anim = GetComponent<Animator>();
	}

	public void Update ()
	{
		float x = Input.GetAxis("Horizontal");
		float y = Input.GetAxis("Vertical");

		anim.SetFloat("H", x);
		anim.SetFloat("V", y);
		if(x != 0)
	    {
			anim.SetBool("Horizontal", true);
		}
		else
		{
			anim.SetBool("Horizontal", false);
		}

		if(y != 0)
		{
			anim.SetBool("Vertical", true);
		}
		else
		{
			anim.SetBool("Vertical", false);
		}

		// Normalizing gives full speed for any nonzero input, diagonals included.
		body.velocity = (Vector2.right * x + Vector2.up * y).normalized*moveSpeed;
	}
}
