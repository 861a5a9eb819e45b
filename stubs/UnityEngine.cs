// Stand-in for the Unity engine (UnityEngine and UnityEngine.UI): not the engine, only what the
// scripts in src/ call, plus what the host (host/) needs to build the scenes and run the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public override string ToString () { return "(" + x.ToString ("0.##") + ", " + y.ToString ("0.##") + ")"; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public override string ToString () { return "(" + x.ToString ("0.##") + ", " + y.ToString ("0.##") + ", " + z.ToString ("0.##") + ")"; }
	}

	public struct Quaternion { public static Quaternion identity; }

	public struct Rect { public Rect (float x, float y, float width, float height) { } }

	public struct Color
	{
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color red = new Color (1, 0, 0, 1), white = new Color (1, 1, 1, 1);
	}

	public class Object
	{
		public string name;

		/// <summary>Takes a game object and its children out of the scene.</summary>
		public static void Destroy (Object obj)
		{
			// Destroy removes the object at once and handles only game objects: Unity waits until
			// the end of the frame, and it can also destroy a lone component, which here throws a
			// null reference.
			GameObject g = obj as GameObject;
			GameObject.scene.Remove (g);
			foreach (Transform t in g.transform.children)
				Destroy (t.gameObject);
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			GameObject g = ((GameObject)original).Copy (null);
			g.name = original.name + "(Clone)";
			g.transform.position = position;
			return g;
		}
	}

	public class GameObject : Object
	{
		/// <summary>The loaded scene's objects in the order they were made; the host starts a new list for each scene.</summary>
		public static List<GameObject> scene = new List<GameObject> ();
		public string tag = "Untagged";
		public bool activeSelf = true;
		public Transform transform;
		public List<Component> components = new List<Component> ();

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			scene.Add (this);
		}

		public bool activeInHierarchy { get { return activeSelf && scene.Contains (this) && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive (bool value) { activeSelf = value; }

		public T GetComponent<T> () where T : Component { return components.OfType<T> ().FirstOrDefault (); }

		public T AddComponent<T> () where T : Component, new()
		{
			T c = new T ();
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		/// <summary>Puts this object under parent, as a scene file or an instance nests it.</summary>
		public void SetParent (GameObject parent)
		{
			transform.parent = parent.transform;
			parent.transform.children.Add (transform);
		}

		/// <summary>A copy with its tag, components and children, as Instantiate makes it.</summary>
		internal GameObject Copy (GameObject parent)
		{
			GameObject g = new GameObject (name);
			g.tag = tag;
			g.activeSelf = activeSelf;
			g.transform.position = transform.position;
			if (parent != null)
				g.SetParent (parent);
			foreach (Component c in components.Where (c => !(c is Transform)))
				g.components.Add (c.CopyTo (g));
			foreach (Transform t in transform.children)
				t.gameObject.Copy (g);
			return g;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public AudioSource audio { get { return GetComponent<AudioSource> (); } }

		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T> (); }

		internal Component CopyTo (GameObject g)
		{
			Component c = (Component)MemberwiseClone ();
			c.gameObject = g;
			return c;
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Transform parent;
		public List<Transform> children = new List<Transform> ();
	}

	public class MonoBehaviour : Component
	{
		/// <summary>The coroutines waiting on the engine's clock, by the time each resumes.</summary>
		public static List<KeyValuePair<float, IEnumerator>> waiting = new List<KeyValuePair<float, IEnumerator>> ();

		public void StartCoroutine (IEnumerator routine) { Run (routine); }

		static void Run (IEnumerator routine)
		{
			// Only a WaitForSeconds can be yielded here; any other yield fails the cast, while
			// Unity also accepts null and other yield instructions.
			if (routine.MoveNext ())
				waiting.Add (new KeyValuePair<float, IEnumerator> (Time.time + ((WaitForSeconds)routine.Current).seconds, routine));
		}

		/// <summary>Resumes each coroutine whose wait has passed; the host calls it every step.</summary>
		public static void ResumeDue ()
		{
			foreach (KeyValuePair<float, IEnumerator> w in waiting.Where (w => w.Key <= Time.time).ToList ())
			{
				waiting.Remove (w);
				Run (w.Value);
			}
		}
	}

	public class WaitForSeconds
	{
		public float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class Sprite : Object { }

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Collider2D : Component { }

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size, center;
	}

	public class AudioSource : Component
	{
		public bool mute, isPlaying;
		/// <summary>
		/// In this stub isPlaying stays true once set, whereas Unity's turns false when the clip
		/// ends.
		/// </summary>
		public void Play () { isPlaying = true; }
	}

	public class Camera : Component
	{
		/// <summary>The scene's camera tagged MainCamera.</summary>
		public static Camera main { get { return GameObject.scene.Where (g => g.tag == "MainCamera").Select (g => g.GetComponent<Camera> ()).FirstOrDefault (); } }

		// A hundred pixels a unit, the screen's centre on the camera.
		public Vector3 ScreenToWorldPoint (Vector3 p)
		{
			// This stub uses a fixed 100 pixels a unit; Unity takes the mapping from the camera's
			// projection.
			return transform.position + new Vector3 ((p.x - Screen.width / 2) / 100f, (p.y - Screen.height / 2) / 100f, p.z);
		}

		public Vector3 WorldToScreenPoint (Vector3 p)
		{
			Vector3 d = p - transform.position;
			return new Vector3 (d.x * 100 + Screen.width / 2, d.y * 100 + Screen.height / 2, d.z);
		}
	}

	public class GUIStyle
	{
		public int fontSize;
		public GUIStyle () { }
		public GUIStyle (GUIStyle other) { fontSize = other.fontSize; }
	}

	public class GUISkin : Object
	{
		public GUIStyle button = new GUIStyle ();
	}

	public static class GUI
	{
		public static GUISkin skin;
		/// <summary>What was drawn in this frame's GUI pass; the host clears it before each.</summary>
		public static List<string> drawn = new List<string> ();
		/// <summary>
		/// Nothing is drawn; unlike Unity's GUI.Label, this stub only records the text.
		/// </summary>
		public static void Label (Rect position, string text, GUIStyle style) { drawn.Add (text); }
	}

	public enum ScreenOrientation { Unknown, Portrait }

	public static class Screen
	{
		public static int width = 480, height = 800;
		public static ScreenOrientation orientation;
		public static bool autorotateToPortrait, autorotateToPortraitUpsideDown, autorotateToLandscapeRight, autorotateToLandscapeLeft;
	}

	/// <summary>Kept in a plain key=value file that the next start reads.</summary>
	public static class PlayerPrefs
	{
		public static string path = "playerprefs.txt";
		static Dictionary<string, int> values;

		static Dictionary<string, int> Values
		{
			get
			{
				if (values == null)
					values = (File.Exists (path) ? File.ReadAllLines (path) : new string[0]).Where (l => l.Contains ("="))
						.ToDictionary (l => l.Split ('=')[0].Trim (), l => int.Parse (l.Split ('=')[1]));
				return values;
			}
		}

		public static int GetInt (string key, int defaultValue)
		{
			int value;
			return Values.TryGetValue (key, out value) ? value : defaultValue;
		}

		/// <summary>
		/// The value stays in memory until Save writes the file, whereas Unity also writes
		/// PlayerPrefs when the application quits.
		/// </summary>
		public static void SetInt (string key, int value) { Values[key] = value; }

		public static void Save () { File.WriteAllLines (path, Values.Select (v => v.Key + "=" + v.Value)); }
	}

	public static class Time
	{
		public static float fixedDeltaTime = 0.02f, timeScale = 1, time;
	}

	public enum KeyCode { None, Escape }

	public static class Input
	{
		public static Vector3 mousePosition;
		/// <summary>The key pressed in this step, set by the host.</summary>
		public static KeyCode keyDown;
		public static bool GetKeyDown (KeyCode key) { return keyDown == key; }
	}

	public static class Application
	{
		public static string loadedLevelName, levelToLoad;
		public static bool quit;
		/// <summary>The host loads the level after the current step.</summary>
		public static void LoadLevel (string name) { levelToLoad = name; }
		public static void Quit ()
		{
			Console.WriteLine ("(the game quits)");
			quit = true;
		}
	}

	public static class Resources
	{
		/// <summary>The prefabs, by name.</summary>
		public static Dictionary<string, Object> assets = new Dictionary<string, Object> ();
		/// <summary>
		/// A name with no prefab throws KeyNotFoundException here, whereas Unity's Resources.Load
		/// returns null.
		/// </summary>
		public static Object Load (string path) { return assets[path]; }
	}

	public static class Random
	{
		static System.Random random = new System.Random ();
		public static int Range (int min, int max) { return random.Next (min, max); }
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine (message); }
	}

	public static class Handheld
	{
		public static void Vibrate () { Console.WriteLine ("(the phone vibrates)"); }
	}

	/// <summary>The sign-in service's stand-in: it signs in, keeps what was reported, and its two screens print it.</summary>
	public static class Social
	{
		public class LocalUser
		{
			/// <summary>
			/// Sign-in always succeeds in this stub; Unity reports success only when the platform
			/// signs the user in.
			/// </summary>
			public void Authenticate (Action<bool> callback) { callback (true); }
		}

		public static LocalUser localUser = new LocalUser ();
		static Dictionary<string, string> scores = new Dictionary<string, string> (), achievements = new Dictionary<string, string> ();

		public static void ReportScore (long score, string board, Action<bool> callback) { Report (scores, board, score, callback); }

		public static void ReportProgress (string achievement, double progress, Action<bool> callback) { Report (achievements, achievement, progress, callback); }

		static void Report (Dictionary<string, string> reported, string id, object value, Action<bool> callback)
		{
			reported[id] = id + " " + value;
			Console.WriteLine ("reported " + reported[id]);
			callback (true);
		}

		public static void ShowAchievementsUI () { Console.WriteLine ("Achievements: " + string.Join (", ", achievements.Values)); }

		public static void ShowLeaderboardUI () { Console.WriteLine ("Leaderboard: " + string.Join (", ", scores.Values)); }
	}
}

namespace UnityEngine.UI
{
	public class Text : Component { public string text; }

	public class Image : Component { public Sprite sprite; }

	public class Button : Component { }
}
