// Stand-in for the Unity engine, which does not run here: only the types and members that src/ and
// the start use, under Unity's names. PlayerLoop does the player's frames; there is no physics,
// rendering, sound output or input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static GameObject Instantiate(GameObject original, Transform parent)
		{
			var copy = new GameObject(original.name + "(Clone)");
			copy.components.Clear();
			foreach (var c in original.components)
			{
				var k = (Component)c.MemberwiseClone();
				k.gameObject = copy;
				k.started = false;
				copy.components.Add(k);
			}
			copy.transform.parent = parent;
			return copy;
		}
		/// <summary>
		/// Removes the object at once. Unity destroys at the end of the frame and also accepts
		/// components, which this cast does not.
		/// </summary>
		public static void Destroy(Object obj) => PlayerLoop.Objects.Remove((GameObject)obj);
		public static void DontDestroyOnLoad(Object obj) => ((GameObject)obj).keep = true;
	}

	public class GameObject : Object
	{
		public readonly List<Component> components = new();
		internal bool keep;
		public bool activeSelf { get; private set; } = true;
		public Transform transform => GetComponent<Transform>();

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			PlayerLoop.Objects.Add(this);
		}
		/// <summary>
		/// Only sets the flag. Unity runs Awake when an object is activated for the first time;
		/// here nothing is called.
		/// </summary>
		public void SetActive(bool value) => activeSelf = value;
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			if (activeSelf) PlayerLoop.Call(c, "Awake");
			return c;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool started;
		public Transform transform => gameObject.transform;
	}
	public class Transform : Component { public Transform parent; }
	public class Behaviour : Component { public bool enabled = true; }
	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new();
		public void SetBool(string name, bool value) => bools[name] = value;
		public bool GetBool(string name) => bools.GetValueOrDefault(name);
	}
	public class AudioClip : Object { }
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
		/// <summary>
		/// Plays nothing and leaves isPlaying alone, whereas Unity plays the clip once.
		/// </summary>
		public void PlayOneShot(AudioClip clip) { }
	}

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine(IEnumerator routine) => PlayerLoop.Step(new PlayerLoop.Routine { owner = this, body = routine });
	}

	public class WaitForSeconds
	{
		public readonly float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	/// <summary>
	/// Runs the frames that the Unity player would: Start once for each new active MonoBehaviour,
	/// Update for each active one, then the coroutines whose wait is over.
	/// </summary>
	public static class PlayerLoop
	{
		internal class Routine { public MonoBehaviour owner; public IEnumerator body; public float wait; }
		public static readonly List<GameObject> Objects = new();
		static readonly List<Routine> routines = new();

		public static IEnumerable<MonoBehaviour> Active() =>
			Objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<MonoBehaviour>().Where(b => b.enabled).ToList();

		public static void Frame(float seconds)
		{
			routines.RemoveAll(r => !Objects.Contains(r.owner.gameObject));
			var waiting = routines.ToList();
			foreach (var b in Active().Where(b => !b.started))
			{
				b.started = true;
				Call(b, "Start");
			}
			foreach (var b in Active()) Call(b, "Update");
			foreach (var r in waiting)
				// WaitForSeconds counts scaled time, so a timeScale of 0 holds it.
				if ((r.wait -= seconds * Time.timeScale) < 0.001f && Objects.Contains(r.owner.gameObject))
				{
					routines.Remove(r);
					Step(r);
				}
		}

		internal static void Step(Routine r)
		{
			if (!r.body.MoveNext()) return;
			r.wait = r.body.Current is WaitForSeconds w ? w.seconds : 0;
			routines.Add(r);
		}

		// Unity calls its messages by name, private ones too.
		internal static void Call(Component c, string message) =>
			c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(c, null);
	}

	public record struct Color(float r, float g, float b, float a)
	{
		public static readonly Color white = new(1, 1, 1, 1);
	}

	public static class Time { public static float timeScale = 1; }

	public static class Random
	{
		static readonly System.Random random = new();
		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class Debug { public static void Log(object message) => Console.WriteLine(message); }

	public static class Application
	{
		public static bool quitting;
		public static void OpenURL(string url) => Console.WriteLine("Opening " + url);
		public static void Quit()
		{
			Console.WriteLine("The game quits.");
			quitting = true;
		}
	}

	/// <summary>
	/// Kept only in memory for the process, while Unity writes prefs to disk.
	/// </summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new();
		public static int GetInt(string key, int defaultValue = 0) => prefs.GetValueOrDefault(key) is int i ? i : defaultValue;
		public static void SetInt(string key, int value) => prefs[key] = value;
		public static string GetString(string key, string defaultValue = "") => prefs.GetValueOrDefault(key) as string ?? defaultValue;
		public static void SetString(string key, string value) => prefs[key] = value;
		public static void DeleteAll() => prefs.Clear();
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour { public Color color; }
	public class Text : Behaviour { public string text; }
	public class Button : Behaviour { }
}

namespace UnityEngine.AI
{
	public class NavMeshAgent : Behaviour { public float speed = 3.5f; }
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static readonly Dictionary<string, Action> scenes = new();
		public static string activeScene;

		/// <summary>
		/// Drops the current scene's objects, except those kept by DontDestroyOnLoad, and builds the named one.
		/// </summary>
		public static void LoadScene(string name)
		{
			Console.WriteLine("Loading " + name);
			PlayerLoop.Objects.RemoveAll(o => !o.keep);
			activeScene = name;
			scenes[name]();
		}
	}
}
