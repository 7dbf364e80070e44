/*
 * Counts tempo down each frame and shows it as a clock; below zero it pauses the game and swaps
 * the UI for the game-over screen.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class Cronometro : MonoBehaviour
{
	public TimeSpan cronometro;
	public float tempo = 1200;

	public Text cron;

	public GameObject ui, gameOverScreen;

	public void Awake()
	{
		cronometro = new TimeSpan(0, 0, (int)tempo);
	}
	
	public void Update()
	{
		if(tempo >= 0)
		{
			tempo -= Time.deltaTime;
			// Each real second shows as six, so the default 1200 starts at 02:00:00, and Split
			// drops any fractional seconds.
			cronometro = TimeSpan.FromSeconds(tempo*6);
			
			string[] partes = cronometro.ToString().Split('.');
			cron.text = partes[0];
		}
		else
		{
			Time.timeScale = 0;
			ui.SetActive(false);
			gameOverScreen.SetActive(true);
		}
	}
}
