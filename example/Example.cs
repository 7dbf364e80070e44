// The host's part: the scenes and a play-through.
using UnityEngine;
using UnityEngine.UI;
using static UnityEngine.Engine;

/// <summary>
/// The list index is the level number that Load and Application.LoadLevel take: 0 is "menu", 1
/// "intro", 2 "level" and 5 "credits", while 3 and 4 build nothing. Each action only creates
/// objects, and Engine.Load sends Awake to them after it returns.
/// </summary>
public static class Example
{
	public static List<(string, Action)> Scenes = new()
	{
		("menu", () =>
		{
			new GameObject().With<Camera>().With<AudioListener>();
			new GameObject().With<CheckSound>().With<ResetPlayerPrefs>();
			new GameObject().With<AudioSource>(a => a.clip = new AudioClip()).With<DontDestroy>().With<ChangeMusic>(c => c.level2Music = new AudioClip());
			// loadingImage starts inactive, so a later activeSelf of true shows that something
			// turned it on.
			new GameObject().With<B_Actions>().With<LoadOnClick>(b => b.loadingImage = Hidden());
		}),
		("intro", () => new GameObject().With<AudioSource>().With<Vinheta>(v =>
		{
			// MovieTexture.isPlaying stays true until Time.now passes the moment Play was called
			// plus 3.
			v.movie = new MovieTexture { duration = 3 };
			v.nextLevel = "level";
		})),
		("level", () =>
		{
			new GameObject().With<Camera>().With<AudioListener>();
			var player = new GameObject().With<Rigidbody2D>().With<Animator>().With<SpriteRenderer>(r => r.sprite = new Sprite()).With<SimpleMove>();
			Balloon(player);
			// The shadow is a child of the player with its own SpriteRenderer, and Main compares
			// its sprite with the player's after a frame.
			Child(player).With<SpriteRenderer>().With<Sombra>();
			Balloon(new GameObject().With<Conversa>(npc =>
			{
				npc.Ok = Hidden();
				npc.No = Hidden();
				npc.next = new[] { Hidden() };
				npc.sequence = new() { new() { say = "Hello.", duration = 0.5f }, new() { say = "Help me?", duration = 0.5f, turn = Conversa.Turn.Npc, hasChoice = true }, new() { say = "Yes.", duration = 0.5f } };
			}));
			// One Text object serves as both the clock's ui object and its cron label.
			var ui = new GameObject().With<Text>();
			new GameObject().With<Cronometro>(clock =>
			{
				clock.tempo = 5;
				clock.ui = ui;
				clock.cron = ui.GetComponent<Text>();
				clock.gameOverScreen = Hidden().With<RestartOrClose>();
			});
			new GameObject().With<Parar_som>();
		}),
		("", () => { }),
		("", () => { }),
		("credits", () => new GameObject().With<time>(credits =>
		{
			credits.temp = 2;
			credits.next = "menu";
		})),
	};

	/// <summary>
	/// Returns the GameObject rather than the component, so calls chain onto one object; set runs
	/// straight after AddComponent, before the Awake that Engine.Load sends later.
	/// </summary>
	static GameObject With<T>(this GameObject g, Action<T> set = null) where T : Component, new()
	{
		var c = g.AddComponent<T>();
		set?.Invoke(c);
		return g;
	}

	/// <summary>
	/// Find, Frame and Send all skip inactive objects, so these stay dormant until something
	/// activates them.
	/// </summary>
	static GameObject Hidden()
	{
		var g = new GameObject();
		g.SetActive(false);
		return g;
	}

	static GameObject Child(GameObject parent)
	{
		var g = new GameObject();
		g.transform.parent = parent.transform;
		return g;
	}

	static void Balloon(GameObject owner) => Child(owner).With<Canvas>().With<Text>();

	static void Say(string line) => Console.WriteLine(line);

	/// <summary>
	/// Checks the owner's own Text first and then its children's, so for the player and the NPC
	/// this reads the text their Balloon child holds.
	/// </summary>
	public static string Said(Component owner) => owner.GetComponentInChildren<Text>().text;

	public static string Scene => Application.loadedLevelName;

	/// <summary>
	/// Find returns null when no active object carries B_Actions, and this call then throws a
	/// NullReferenceException.
	/// </summary>
	public static void Load(int level) => Find<B_Actions>().LoadScene(level);

	public static void Collide(Conversa npc, SimpleMove player) => Send("OnCollisionEnter2D", new Collision2D { transform = player.transform }, npc.gameObject);

	public static void Main()
	{
		Start(Scenes);
		Load(5);
		Say($"credits, music gone {Find<DontDestroy>() == null}");
		// Until runs one Frame per failed check and throws TimeoutException once 10000 frames pass
		// without success.
		Until(() => Scene == "menu");
		Find<B_Actions>().TurnOnOffAudioPrefs(0);
		var play = Find<LoadOnClick>();
		play.LoadScene(1);
		Frame();
		Say($"menu, sound off, play: loading {play.loadingImage.activeSelf}, movie {Find<Vinheta>().movie.isPlaying}");
		Until(() => Scene == "level");
		var music = Find<ChangeMusic>();
		var player = Find<SimpleMove>();
		var sprite = player.GetComponent<SpriteRenderer>().sprite = new Sprite();
		// Both axes stay at 1 for exactly one Frame; clearing them afterwards makes Input.GetAxis
		// return 0 on later frames.
		axes["Horizontal"] = axes["Vertical"] = 1;
		Frame();
		axes.Clear();
		Say($"level: listener {Camera.main.GetComponent<AudioListener>().enabled}, level2Music {music.audio.clip == music.level2Music}, Parar_som {Find<Parar_som>() != null}, velocity {player.rigidbody2D.velocity}, H {player.GetComponent<Animator>().GetFloat("H")}, shadow {Find<Sombra>().GetComponent<SpriteRenderer>().sprite == sprite}");
		var npc = Find<Conversa>();
		Collide(npc, player);
		Say($"collide: moves {player.enabled}; {Said(player)}");
		Until(() => npc.Ok.activeSelf);
		Say($"NPC: {Said(npc)} Ok");
		npc.Choice(1);
		Until(() => npc.next[0].activeSelf);
		Say($"{Said(player)} next shown, moves {player.enabled}");
		var clock = Find<Cronometro>();
		Say("clock " + clock.cron.text);
		Until(() => Time.timeScale == 0);
		Say($"paused, game over {clock.gameOverScreen.activeSelf}");
		var buttons = clock.gameOverScreen.GetComponent<RestartOrClose>();
		buttons.Restart();
		Say($"restart: clock {Find<Cronometro>().tempo}");
		buttons.Exit();
		Say($"exit: quit {quit}, Audio {PlayerPrefs.GetInt("Audio")}");
	}
}
