// Stand-in for Unity's UnityEngine; Engine is the host's part.
using System.Collections;
using System.Reflection;

namespace UnityEngine;

public static class Engine
{
	public static List<(string, Action)> scenes;
	public static List<GameObject> objects = new();
	public static Dictionary<string, float> axes = new();
	public static bool quit;
	internal static List<Coroutine> routines = new();

	public static void Start(List<(string, Action)> list)
	{
		scenes = list;
		objects.Clear();
		axes.Clear();
		PlayerPrefs.prefs.Clear();
		Time.timeScale = 1;
		quit = false;
		Load(0, false);
	}

	internal static void Load(int level, bool message)
	{
		objects.RemoveAll(g => !g.keep);
		Application.loadedLevelName = scenes[level].Item1;
		var count = objects.Count;
		scenes[level].Item2();
		foreach (var g in objects.Skip(count).ToArray())
			Send("Awake", null, g);
		if (message)
			Send("OnLevelWasLoaded", level);
	}

	public static void Frame(float step = 0.02f)
	{
		Time.step = step;
		Time.now += Time.deltaTime;
		foreach (var g in objects.ToArray())
			foreach (var m in g.components.OfType<MonoBehaviour>().ToArray())
				if (objects.Contains(g) && g.activeSelf && m.enabled)
				{
					if (!m.started)
					{
						m.started = true;
						Send(m, "Start", null);
					}
					Send(m, "Update", null);
				}
		routines.RemoveAll(c => c.done || !objects.Contains(c.owner));
		routines.ToList().ForEach(c => c.Step());
	}

	public static void Until(Func<bool> done)
	{
		for (var i = 0; !done(); Frame())
			if (i++ == 10000)
				throw new TimeoutException();
	}

	public static T Find<T>() where T : Component => objects.Where(g => g.activeSelf).Select(g => g.GetComponent<T>()).OfType<T>().FirstOrDefault();

	public static void Send(string message, object arg = null, GameObject to = null)
	{
		foreach (var g in objects.Where(g => g.activeSelf && (to ?? g) == g).ToArray())
			foreach (var m in g.components.OfType<MonoBehaviour>().ToArray())
				Send(m, message, arg);
	}

	static void Send(MonoBehaviour m, string message, object arg)
	{
		var method = m.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		if (method?.Invoke(m, method.GetParameters().Length > 0 ? new[] { arg } : null) is IEnumerator routine)
			m.StartCoroutine(routine);
	}
}

public class Object
{
	/// <summary>
	/// Removes the object from the list at once, so Find stops seeing it in the same frame; Unity's
	/// Destroy takes effect after the current Update loop.
	/// </summary>
	public static void Destroy(GameObject g) => Engine.objects.Remove(g);
	public static void DontDestroyOnLoad(GameObject g) => g.keep = true;
}

public class GameObject
{
	internal List<Component> components = new();
	internal bool keep;
	public bool activeSelf = true;
	public Transform transform;

	public GameObject()
	{
		Engine.objects.Add(this);
		transform = AddComponent<Transform>();
	}

	public void SetActive(bool value) => activeSelf = value;

	public T AddComponent<T>() where T : Component, new()
	{
		// No Awake call happens here, unlike Unity, which runs Awake as the component is added; in
		// this stub only Engine.Load sends Awake, to the objects a scene builder created.
		var c = new T { gameObject = this };
		components.Add(c);
		return c;
	}

	public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
}

public class Component : Object
{
	public GameObject gameObject;
	public Transform transform => gameObject.transform;
	public AudioSource audio => GetComponent<AudioSource>();
	public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D>();

	public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

	/// <summary>
	/// Searches inactive children too, unlike Unity's default GetComponentInChildren, which skips
	/// inactive objects.
	/// </summary>
	public T GetComponentInChildren<T>() where T : Component => GetComponent<T>() ?? Engine.objects.Where(g => g.transform.parent == transform).Select(g => g.transform.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
}

public class Transform : Component
{
	public Transform parent;
}

public class Behaviour : Component
{
	public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
	internal bool started;

	public Coroutine StartCoroutine(IEnumerator routine)
	{
		var c = new Coroutine { routine = routine, owner = gameObject };
		Engine.routines.Add(c);
		c.Step();
		return c;
	}
}

public class Coroutine
{
	internal IEnumerator routine;
	internal GameObject owner;
	internal bool done;

	internal void Step()
	{
		if (!(routine.Current is WaitForSeconds w && Time.now < w.until || routine.Current is Coroutine c && !c.done))
			done = !routine.MoveNext();
	}
}

public class WaitForSeconds
{
	internal float until;

	public WaitForSeconds(float seconds) => until = Time.now + seconds;
}

public static class Application
{
	public static string loadedLevelName;

	public static void LoadLevel(int level) => Engine.Load(level, true);
	public static void LoadLevel(string name) => LoadLevel(Engine.scenes.FindIndex(s => s.Item1 == name));

	public static void Quit()
	{
		Engine.Send("OnApplicationQuit");
		Engine.quit = true;
	}
}

public static class PlayerPrefs
{
	internal static Dictionary<string, int> prefs = new();

	public static void SetInt(string key, int value) => prefs[key] = value;
	public static int GetInt(string key) => prefs.GetValueOrDefault(key);
}

public static class Time
{
	internal static float step, now;
	public static float timeScale = 1;
	public static float deltaTime => step * timeScale;
}

public static class Input
{
	public static float GetAxis(string name) => Engine.axes.GetValueOrDefault(name);
}

public record struct Vector2(float x, float y)
{
	public static Vector2 right => new(1, 0);
	public static Vector2 up => new(0, 1);
	public Vector2 normalized => MathF.Sqrt(x * x + y * y) is var m && m > 1e-5f ? this * (1 / m) : new();

	public static Vector2 operator +(Vector2 a, Vector2 b) => new(a.x + b.x, a.y + b.y);
	public static Vector2 operator *(Vector2 a, float f) => new(a.x * f, a.y * f);
	public override string ToString() => $"({x}, {y})";
}

public class Rigidbody2D : Component
{
	public Vector2 velocity;
	bool sleeping;

	public void Sleep() => sleeping = true;
	public void WakeUp() => sleeping = false;
	public bool IsSleeping() => sleeping;
}

public class Collision2D
{
	public Transform transform;
}

public class Animator : Behaviour
{
	Dictionary<string, object> parameters = new();

	public void SetFloat(string name, float value) => parameters[name] = value;
	public void SetBool(string name, bool value) => parameters[name] = value;
	/// <summary>
	/// An unset name throws here, where Unity logs a warning and returns 0.
	/// </summary>
	public float GetFloat(string name) => (float)parameters[name];
	public bool GetBool(string name) => (bool)parameters[name];
}

public class Camera : Behaviour
{
	/// <summary>
	/// Gives the first active Camera with no MainCamera tag check, which Unity requires.
	/// </summary>
	public static Camera main => Engine.Find<Camera>();
}

public class AudioListener : Behaviour
{
}

public class AudioSource : Behaviour
{
	public AudioClip clip;
	public bool isPlaying;

	public void Play() => isPlaying = true;
}

public class AudioClip
{
}

public class MovieTexture
{
	public float duration;
	float end;

	public void Play() => end = Time.now + duration;
	public bool isPlaying => Time.now < end;
}

public class Sprite
{
}

public class SpriteRenderer : Component
{
	public Sprite sprite;
}

public class Canvas : Behaviour
{
}
