/*
 * Runs a scripted dialogue when something collides with this NPC. The collider's SimpleMove,
 * physics and Animator are frozen while the Talk lines play one by one in the NPC or player speech
 * balloon. Afterwards control is restored, both balloons are hidden and every object in next is
 * activated. Choice, called from the Ok/No buttons, sets Choiced to release a line that waits for
 * an answer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Conversa : MonoBehaviour 
{
	#region Public Fields

	/// <summary>
	/// Zero means no answer yet: Conversation resets it and polls every frame until Choice stores a
	/// nonzero value.
	/// </summary>
	public int Choiced;

	public GameObject[] next;

	public GameObject Ok, No;

	#endregion

	#region Private Fields

	private Canvas ballonPlayer;

	private Canvas ballonNpc; 

	#endregion

	#region Fields

	public List<Talk> sequence;

	#endregion

	#region Methods

	public void Awake()
	{
		ballonNpc = GetComponentInChildren<Canvas>();
	}

	public IEnumerator OnCollisionEnter2D (Collision2D col)
	{
		var sp = col.transform.GetComponent<SimpleMove>();
		sp.enabled = false;

		ballonPlayer = col.transform.GetComponentInChildren<Canvas>();
		col.transform.rigidbody2D.Sleep();

		var animator = col.transform.GetComponent<Animator>();
		animator.enabled = false;

		yield return StartCoroutine(Conversation());

		animator.enabled = true;
		ballonNpc.enabled = false;
		ballonPlayer.enabled = false;

		sp.enabled = true;
		col.transform.rigidbody2D.WakeUp();
		
		if(next != null && next.Length > 0)
		{
			foreach (var item in next)
			{
				item.SetActive (true);
			}
		}
	}
	
	private IEnumerator Conversation ()
	{
		// Consumes a copy, so the serialized sequence stays whole for later collisions.
		var temp = new List<Talk>(sequence);
		while(temp.Count > 0)
		{
			var fala = temp[0];
			temp.RemoveAt(0);

			if (fala.turn == Turn.Player)
			{
				ballonNpc.enabled = false;
				ballonPlayer.enabled = true;
				ballonPlayer.GetComponentInChildren<Text>().text = fala.say;
			}
			else
			{
				ballonNpc.enabled = true;
				ballonPlayer.enabled = false;
				ballonNpc.GetComponentInChildren<Text>().text = fala.say;
				if(fala.hasChoice)
				{
					Ok.SetActive(true);
					No.SetActive(true);
					Choiced = 0;

					while(Choiced == 0)
					{
						yield return null;	   
					}
					Ok.SetActive(false);
					No.SetActive(false);
				}
			}

			// A choice line still waits its full duration after the answer arrives.
			yield return new WaitForSeconds(fala.duration);
		}
	}

	[Serializable]
	public class Talk
	{
		public string say;
		
		public float duration;
		
		public Turn turn;
		
		public bool hasChoice;
	}
	
	public enum Turn
	{
		Player,
		Npc
	}

	#endregion
	
	public void Choice(int value){
		
		Choiced = value;
	}
}
