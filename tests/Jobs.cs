/*
 * Checks the game's scripts one behaviour per test by driving the engine directly. Each test
 * starts at the menu, loads a level by index, runs frames or waits with Until, and then asserts on
 * component fields, PlayerPrefs or the scene name. Input is faked through Engine.axes and
 * collisions through Collide. Frame's step argument sets how far Time.now moves, scaled by
 * timeScale.
 */
using UnityEngine;
using Xunit;
using static Example;
using static UnityEngine.Engine;

public class Jobs
{
	/// <summary>
	/// xUnit builds a new instance for each test, so this resets the static engine state and loads
	/// the menu before every test.
	/// </summary>
	public Jobs() => Start(Scenes);

	[Fact]
	public void SceneButton()
	{
		Load(2);
		Assert.Equal("level", Scene);
	}

	[Fact]
	public void PlayButtonShowsLoadingImage()
	{
		var play = Find<LoadOnClick>();
		play.LoadScene(2);
		Assert.True(play.loadingImage.activeSelf && Scene == "level");
	}

	[Theory, InlineData(1, true), InlineData(null, false)]
	public void SoundPref(int? pref, bool on)
	{
		// With null, the Audio key stays unset after Start cleared PlayerPrefs, so GetInt gives 0.
		if (pref != null)
			Find<B_Actions>().TurnOnOffAudioPrefs(pref.Value);
		Load(2);
		Assert.Equal(on, Camera.main.GetComponent<AudioListener>().enabled);
	}

	[Fact]
	public void SoundBackOnAtQuit()
	{
		Find<B_Actions>().TurnOnOffAudioPrefs(0);
		Application.Quit();
		Assert.Equal(1, PlayerPrefs.GetInt("Audio"));
	}

	[Theory, InlineData(2, true), InlineData(1, false)]
	public void LevelMusic(int level, bool swapped)
	{
		var music = Find<ChangeMusic>();
		var clip = music.audio.clip;
		Load(level);
		Assert.Same(swapped ? music.level2Music : clip, music.audio.clip);
		Assert.Equal(swapped, music.audio.isPlaying);
	}

	[Theory, InlineData(4, true), InlineData(5, false)]
	public void MusicKeptUntilScene5(int level, bool kept)
	{
		Load(level);
		Assert.Equal(kept, Find<DontDestroy>() != null);
	}

	[Fact]
	public void IntroMovie()
	{
		Load(1);
		var intro = Find<Vinheta>();
		Frame();
		Assert.True(intro.movie.isPlaying && intro.audio.isPlaying);
		Until(() => Scene == "level");
		Assert.False(intro.movie.isPlaying);
	}

	[Fact]
	public void TimedSceneChangeWaitsOutPause()
	{
		Load(5);
		Frame();
		Time.timeScale = 0;
		// With timeScale 0, deltaTime is 100 × 0 = 0, so Time.now stays put and no WaitForSeconds
		// can finish; once timeScale is back to 1, the next Frame(100) moves Time.now by 100.
		Frame(100);
		Assert.Equal("credits", Scene);
		Time.timeScale = 1;
		Frame(100);
		Assert.Equal("menu", Scene);
	}

	[Fact]
	public void PlayerMovement()
	{
		Load(2);
		axes["Horizontal"] = 0.5f;
		Frame(0.01f);
		var player = Find<SimpleMove>();
		var animator = player.GetComponent<Animator>();
		Assert.Equal("(2, 0) 0.5 0 True False", $"{player.rigidbody2D.velocity} {animator.GetFloat("H")} {animator.GetFloat("V")} {animator.GetBool("Horizontal")} {animator.GetBool("Vertical")}");
	}

	[Fact]
	public void ShadowCopiesSprite()
	{
		Load(2);
		var sprite = Find<SimpleMove>().GetComponent<SpriteRenderer>().sprite = new Sprite();
		Frame();
		Assert.Same(sprite, Find<Sombra>().GetComponent<SpriteRenderer>().sprite);
	}

	[Fact]
	public void ConversationHoldsAtChoiceAndReplaysWhole()
	{
		Load(2);
		var npc = Find<Conversa>();
		var player = Find<SimpleMove>();
		var animator = player.GetComponent<Animator>();
		for (var i = 0; i < 2; i++)
		{
			Collide(npc, player);
			Assert.False(player.enabled || animator.enabled);
			Assert.Equal("Hello.", Said(player));
			Until(() => npc.Ok.activeSelf && npc.No.activeSelf);
			// A 0.6 step is longer than every 0.5 line duration, and the test checks that the NPC
			// balloon stays enabled while the choice is pending.
			Frame(0.6f);
			Assert.True(npc.GetComponentInChildren<Canvas>().enabled);
			npc.Choice(1);
			Until(() => npc.next[0].activeSelf);
			Assert.Equal("Yes.", Said(player));
			Assert.True(player.enabled && animator.enabled && !player.rigidbody2D.IsSleeping());
			Assert.False(player.GetComponentInChildren<Canvas>().enabled || npc.Ok.activeSelf || npc.No.activeSelf);
			// Hiding next[0] again makes the second pass's Until wait for it to be shown anew.
			npc.next[0].SetActive(false);
		}
	}

	[Fact]
	public void CountdownClock()
	{
		Load(2);
		var clock = Find<Cronometro>();
		clock.tempo = 1200;
		// A zero step gives deltaTime 0, so Update runs once without any time passing.
		Frame(0);
		Assert.Equal("02:00:00", clock.cron.text);
		clock.tempo = 0;
		Frame();
		Frame();
		Assert.True(Time.timeScale == 0 && !clock.ui.activeSelf && clock.gameOverScreen.activeSelf);
	}

	[Fact]
	public void GameOverButtons()
	{
		Load(2);
		var clock = Find<Cronometro>();
		var buttons = clock.gameOverScreen.GetComponent<RestartOrClose>();
		clock.tempo = -1;
		Frame();
		buttons.Restart();
		// Getting a different Cronometro from Find shows that the level was built again, not just
		// unpaused.
		Assert.True(Scene == "level" && clock != Find<Cronometro>() && Time.timeScale == 1);
		buttons.Exit();
		Assert.True(quit);
	}

	[Fact]
	public void SelfRemovingObject()
	{
		Load(2);
		Frame();
		Assert.Null(Find<Parar_som>());
	}
}
