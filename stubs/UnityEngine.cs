// A plain stand-in for the Unity engine, not the engine: only the members that src/ and the host
// (example/) call, so that the scripts build and run in a console program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;
	}

	public class Sprite : Object {
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public override string ToString () {
			return string.Format ("({0}, {1}, {2})", x, y, z);
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a = 1) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public class RectTransform {
		public Vector3 localScale = new Vector3 (1, 1, 1);
		public Vector3 localPosition;
	}

	public class GameObject : Object {
		public RectTransform transform = new RectTransform ();
		public List<Component> components = new List<Component> ();
		public bool activeSelf { get; private set; } = true;

		public GameObject (string name) {
			this.name = name;
		}

		public void SetActive (bool value) {
			activeSelf = value;
		}

		public T AddComponent<T> () where T : Component, new () {
			T component = new T { gameObject = this };
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () where T : Component {
			return components.OfType<T> ().FirstOrDefault ();
		}

		// Calls the method of that name, private ones included, on the object's behaviours;
		// the host sends Update to the enabled ones only.
		public void SendMessage (string method, bool enabledOnly = false) {
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour> ().ToList ()) {
				if (!enabledOnly || behaviour.enabled) {
					behaviour.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (behaviour, null);
				}
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T> ();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
	}

	public class Animator : Behaviour {
	}

	public class AudioSource : Behaviour {
		public float volume = 1;
	}

	public class Camera : Behaviour {
		// Set by the host when it builds a scene.
		public static Camera main;
	}

	public class SpriteRenderer : Component {
		public Sprite sprite;
	}

	public static class Random {
		static readonly System.Random random = new System.Random ();

		// The upper bound is excluded.
		public static int Range (int min, int max) {
			return random.Next (min, max);
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine (message);
		}
	}

	public static class Application {
		// LoadLevel asks for a level; the host builds it and then names it in loadedLevelName.
		public static string loadedLevelName;
		public static string levelAsked;
		public static bool quitting;

		public static void LoadLevel (string name) {
			levelAsked = name;
		}

		public static void Quit () {
			quitting = true;
		}
	}

	public enum KeyCode { Escape }

	public static class Input {
		// Pressed by the host for one frame.
		public static KeyCode? keyDown;
		public static int? mouseButtonDown;

		public static bool GetKeyDown (KeyCode key) {
			return keyDown == key;
		}

		public static bool GetMouseButtonDown (int button) {
			return mouseButtonDown == button;
		}
	}

	public static class PlayerPrefs {
		// Kept in a plain file beside the program, one "key=value" a line.
		public static readonly string file = Path.Combine (AppContext.BaseDirectory, "PlayerPrefs.txt");

		static Dictionary<string, string> Read () {
			if (!File.Exists (file)) {
				return new Dictionary<string, string> ();
			}
			return File.ReadAllLines (file).Select (line => line.Split ('=', 2)).ToDictionary (pair => pair [0], pair => pair [1]);
		}

		public static string GetString (string key, string missing) {
			return Read ().TryGetValue (key, out string value) ? value : missing;
		}

		public static void SetString (string key, string value) {
			Dictionary<string, string> prefs = Read ();
			prefs [key] = value;
			File.WriteAllLines (file, prefs.Select (pair => pair.Key + "=" + pair.Value));
		}

		public static int GetInt (string key, int missing) {
			return int.Parse (GetString (key, missing.ToString ()));
		}

		public static void SetInt (string key, int value) {
			SetString (key, value.ToString ());
		}
	}

	public static class Resources {
		// One object per file in the program's Resources/<path>/ folder, named after the file, in name order.
		public static T[] LoadAll<T> (string path) where T : Object, new () {
			return Directory.GetFiles (Path.Combine (AppContext.BaseDirectory, "Resources", path)).OrderBy (file => file, StringComparer.Ordinal)
				.Select (file => new T { name = Path.GetFileNameWithoutExtension (file) }).ToArray ();
		}
	}
}

namespace UnityEngine.UI {

	public class Image : Behaviour {
		public Sprite sprite;
		public Color color = new Color (1, 1, 1);

		public RectTransform rectTransform {
			get { return gameObject.transform; }
		}
	}

	public class Button : Behaviour {
	}

	public class Text : Behaviour {
		public string text = "";
		public Color color = new Color (0, 0, 0);
	}
}
