// The game's start: it plays the engine's part for the scripts in src/. It builds the Home and Level1
// scenes as their scene files would, with blank placeholder sprites, runs the frame loop, turns each
// typed command into one engine event and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public static class Host
{
	/// <summary>
	/// Only these names can appear on the "showing:" line that Show prints, and only while their
	/// objects are active, in scene order.
	/// </summary>
	static readonly string[] panels = { "gameOver", "powerUps", "checknet", "shield", "power", "hand", "hint" };
	/// <summary>
	/// Six blank sprites named ship0 to ship5, shared by both scenes' mSprites, so a saved ship
	/// index shows up as that sprite's name.
	/// </summary>
	static Sprite[] ships = Enumerable.Range (0, 6).Select (i => Sprite ("ship" + i)).ToArray ();
	/// <summary>
	/// The object last touched. It gets OnMouseDrag on every Step until a release or a scene load
	/// clears it.
	/// </summary>
	static GameObject held;

	public static void Main ()
	{
		// The meteor prefabs are registered once, before the first scene, and Load never clears
		// Resources.assets, so clones can be made in every Level1.
		foreach (string name in CameraTracksShip.nameMet)
			Resources.assets[name] = Meteor (name, 0);
		Load ("Home");
		Show ();
		string line;
		// The loop ends when a script sets Application.quit or when input runs out, whichever
		// comes first.
		while (!Application.quit && (line = Console.ReadLine ()) != null)
		{
			// The "> " echo marks where each command's screen begins; the tests split the output
			// on it.
			if (Console.IsInputRedirected)
				Console.WriteLine ("> " + line);
			Do (line.Split (' '));
			Show ();
		}
		// Prefs reach the file only here, so the tests can read them only after the process has
		// exited.
		PlayerPrefs.Save ();
	}

	static GameObject Obj (string name, GameObject parent = null, bool active = true)
	{
		GameObject g = new GameObject (name);
		g.SetActive (active);
		if (parent != null)
			g.SetParent (parent);
		return g;
	}

	static T Add<T> (string name, GameObject parent = null) where T : Component, new()
	{
		return Obj (name, parent).AddComponent<T> ();
	}

	static Sprite Sprite (string name)
	{
		return new Sprite { name = name };
	}

	static GameObject MainCamera ()
	{
		GameObject cam = Obj ("camera");
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3 (0, 0, -10);
		cam.AddComponent<Camera> ();
		cam.AddComponent<AudioSource> ();
		return cam;
	}

	static GameObject Meteor (string name, float y)
	{
		// Names must end in a number after their first six letters: Meteor03 gives 3, which is
		// odd, so its collider sits under a "rock" child, while Meteor02 holds it directly. Any
		// other name makes int.Parse throw.
		GameObject m = Add<SpriteRenderer> (name).gameObject;
		m.transform.position = new Vector3 (0, y, -5);
		// Odd meteors hold their collider one level deeper, as a rock of a cluster would.
		GameObject c = Obj ("collider", int.Parse (name.Substring (6)) % 2 == 1 ? Obj ("rock", m) : m);
		c.tag = "meteor";
		c.AddComponent<BoxCollider2D> ();
		return m;
	}

	static GameObject Tile (string name, float y)
	{
		GameObject t = Add<SpriteRenderer> (name).gameObject;
		t.tag = "background";
		// The background tag lets the "tile" command find the lowest tile, and it keeps tiles off
		// the collider lines that Show prints.
		t.transform.position = new Vector3 (0, y, 10);
		t.AddComponent<BoxCollider2D> ();
		return t;
	}

	static void Home ()
	{
		cameraMoveHome h = MainCamera ().AddComponent<cameraMoveHome> ();
		// The music starts muted; cameraMoveHome unmutes it when the saved choice is on.
		h.audio.mute = true;
		h.musicOnSprite = Sprite ("musicOn");
		h.musicOffSprite = Sprite ("musicOff");
		h.imgMusic = Add<Button> ("music");
		h.imgMusic.gameObject.AddComponent<Image> ();
		h.textCoins = Add<Text> ("coins");
		h.textHighScore = Add<Text> ("highScore");
		h.ship = Add<SpriteRenderer> ("ship").gameObject;
		h.mSprites = ships;
		h.checkNet = Obj ("checknet", null, false);
		Add<BoxCollider2D> ("play").gameObject.AddComponent<PlayScript> ();
	}

	static void Level1 ()
	{
		GameObject ship = Add<SpriteRenderer> ("ship").gameObject;
		ship.transform.position = new Vector3 (0, -2, 0);
		ship.AddComponent<BoxCollider2D> ();
		ship.AddComponent<AudioSource> ();
		ShipScript s = ship.AddComponent<ShipScript> ();
		s.Background1 = Tile ("background1", 0);
		s.Background2 = Tile ("background2", 20);
		s.checknetObject = Obj ("checknet", null, false);
		s.tapAndHold = Obj ("hint");
		s.hand = Obj ("hand");
		// The shield is an inactive child of the ship, so it shows only once a script activates
		// it.
		s.shieldObj = Obj ("shield", ship, false);
		s.gameOverCanObj = Obj ("gameOver");
		// The result texts and the star are children of gameOver, so they show only while that
		// panel is active.
		s.textPerformance = Add<Text> ("performance", s.gameOverCanObj);
		s.textScore = Add<Text> ("score", s.gameOverCanObj);
		s.textHighScore = Add<Text> ("highScore", s.gameOverCanObj);
		s.textcoins = Add<Text> ("coins", s.gameOverCanObj);
		s.imgStar = Add<Image> ("star", s.gameOverCanObj);
		s.PowerUpsCanObj = Obj ("powerUps");
		s.imgPower = Add<Image> ("power").gameObject;
		foreach (string name in new[] { "bronze", "silver", "gold", "heart", "shield", "x2mul" })
			typeof (ShipScript).GetField (name + "Sprite").SetValue (s, Sprite (name));
		GameObject cam = MainCamera ();
		CameraTracksShip c = cam.AddComponent<CameraTracksShip> ();
		c.theSkin = new GUISkin ();
		c.ship = ship;
		c.mSprites = ships;
		// The looper and backlooper are children of the camera; the looper is handed the camera
		// script.
		Add<Looper> ("looper", cam).objCam = c;
		Add<Backlooper> ("backlooper", cam);
		Add<dailyHSScript> ("dailyHS");
		Meteor ("Meteor02", 12);
		Meteor ("Meteor03", 24);
	}

	/// <summary>Destroys the old scene, builds the new one (Store and fbLevel are not in the project, so they stay empty) and starts its scripts.</summary>
	static void Load (string level)
	{
		// A fresh list drops every object of the old scene, and clearing the waiting coroutines
		// stops the old scene's coroutines from resuming inside the new one.
		GameObject.scene = new List<GameObject> ();
		MonoBehaviour.waiting.Clear ();
		held = null;
		// Cleared so the request that led here is not loaded again by the checks in Step and Do.
		Application.levelToLoad = null;
		Application.loadedLevelName = level;
		if (level == "Home")
			Home ();
		else if (level == "Level1")
			Level1 ();
		// Every script gets Awake before any script gets Start.
		Send ("Awake");
		Send ("Start");
	}

	static void Send (string message)
	{
		// The snapshot lets a message create or destroy objects without breaking the loop; new
		// objects get only later messages.
		foreach (GameObject g in GameObject.scene.ToList ())
			Send (g, message);
	}

	/// <summary>Calls the message on each script of an active object, as the engine does.</summary>
	static void Send (GameObject g, string message, params object[] args)
	{
		// A null or inactive target takes nothing, so touch, drag and release on a name that isn't
		// found do nothing.
		if (g == null || !g.activeInHierarchy)
			return;
		foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour> ().ToList ())
		{
			// Looks the method up by name, private ones included. Overloads with that name would
			// make GetMethod throw, and args must match the parameter count or Invoke throws.
			MethodInfo m = b.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null)
				m.Invoke (b, args);
		}
	}

	static void Step ()
	{
		// Each step runs FixedUpdate, a drag on the held object and Update, then moves time on by
		// one fixed step and resumes the coroutines now due. The key press is cleared so an Escape
		// counts for one step only, and then any requested scene loads.
		Send ("FixedUpdate");
		Send (held, "OnMouseDrag");
		Send ("Update");
		Time.time += Time.fixedDeltaTime;
		MonoBehaviour.ResumeDue ();
		Input.keyDown = KeyCode.None;
		if (Application.levelToLoad != null)
			Load (Application.levelToLoad);
	}

	static GameObject Named (string name)
	{
		// Picks the first active object of that name in scene order.
		return GameObject.scene.FirstOrDefault (g => g.name == name && g.activeInHierarchy);
	}

	static GameObject Root (GameObject g)
	{
		return g.transform.parent == null ? g : Root (g.transform.parent.gameObject);
	}

	/// <summary>The collider with that tag whose object is lowest: the first to reach the triggers below the view.</summary>
	static Collider2D Lowest (string tag)
	{
		// OrderBy is stable, so equal heights keep scene order. Height comes from the top object,
		// so Meteor03's collider under its rock counts at 24, after Meteor02's at 12.
		return GameObject.scene.Where (g => g.tag == tag && g.activeInHierarchy).OrderBy (g => Root (g).transform.position.y)
			.Select (g => g.GetComponent<Collider2D> ()).FirstOrDefault ();
	}

	static void Do (string[] w)
	{
		switch (w[0])
		{
		case "tick":
			// Stops early once a step sets quit. It returns because Step already loads any
			// requested scene.
			for (int i = int.Parse (w[1]); i > 0 && !Application.quit; i--)
				Step ();
			return;
		case "touch":
			held = Named (w[1]);
			if (held != null)
				Input.mousePosition = Camera.main.WorldToScreenPoint (held.transform.position);
			Send (held, "OnMouseDown");
			break;
		case "drag":
			Input.mousePosition = new Vector3 (float.Parse (w[1]), float.Parse (w[2]), 0);
			Send (held, "OnMouseDrag");
			break;
		case "release":
			Send (held, "OnMouseUp");
			held = null;
			break;
		case "hit":
			// Hands the lowest meteor's collider to the ship, as a crash with it would.
			Collider2D meteor = Lowest ("meteor");
			if (meteor != null)
				Send (Named ("ship"), "OnTriggerEnter2D", meteor);
			break;
		case "pass":
		case "tile":
			// The Looper and the Backlooper sit together below the view, so whatever reaches one reaches both.
			Collider2D c = Lowest (w[0] == "pass" ? "meteor" : "background");
			if (c != null)
			{
				Send (Named ("looper"), "OnTriggerEnter2D", c);
				Send (Named ("backlooper"), "OnTriggerEnter2D", c);
			}
			break;
		case "escape":
			Input.keyDown = KeyCode.Escape;
			// The Escape press is seen by exactly one step.
			Step ();
			return;
		case "click":
			// A UI button calls a public method of the scene's script.
			foreach (MonoBehaviour b in GameObject.scene.Where (g => g.activeInHierarchy).SelectMany (g => g.components.OfType<MonoBehaviour> ()).ToList ())
			{
				MethodInfo m = b.GetType ().GetMethod (w[1]);
				if (m != null)
					m.Invoke (b, null);
			}
			break;
		case "ads":
			// At most one network is ready; "none" turns both off.
			Advertisement.ready = w[1] == "unity";
			AdColony.available = w[1] == "adcolony";
			break;
		case "fb":
			FB.refuse = w[1] == "refuse";
			break;
		default:
			Console.WriteLine ("commands: tick N, touch NAME, drag X Y, release, hit, pass, tile, escape, click METHOD, ads unity|adcolony|none, fb accept|refuse");
			break;
		}
		// A scene requested by the command loads before its screen is shown.
		if (Application.levelToLoad != null)
			Load (Application.levelToLoad);
	}

	static void Show ()
	{
		Console.WriteLine ("== " + Application.loadedLevelName);
		// OnGUI refills the labels for this screen only.
		GUI.drawn.Clear ();
		Send ("OnGUI");
		foreach (string label in GUI.drawn)
			Console.WriteLine ("label: " + label);
		List<GameObject> on = GameObject.scene.Where (g => g.activeInHierarchy).ToList ();
		foreach (GameObject g in on)
		{
			Text t = g.GetComponent<Text> ();
			Image i = g.GetComponent<Image> ();
			SpriteRenderer r = g.GetComponent<SpriteRenderer> ();
			AudioSource a = g.GetComponent<AudioSource> ();
			BoxCollider2D box = g.GetComponent<BoxCollider2D> ();
			if (t != null)
				Console.WriteLine (g.name + ": " + t.text);
			if (i != null && i.sprite != null)
				Console.WriteLine (g.name + " image: " + i.sprite.name);
			if (r != null)
				Console.WriteLine (g.name + ": " + (r.sprite == null ? "blank" : r.sprite.name) + " at " + g.transform.position + (r.color.Equals (Color.red) ? " red" : ""));
			if (r != null && g.tag != "background" && box != null)
				Console.WriteLine (g.name + " collider: size " + box.size + " centre " + box.center);
			if (g.GetComponent<Camera> () != null)
				Console.WriteLine ("camera at " + g.transform.position);
			if (a != null)
				Console.WriteLine (g.name + " sound: " + (a.mute ? "muted" : a.isPlaying ? "playing" : "off"));
		}
		Console.WriteLine ("showing: " + string.Join (" ", on.Select (g => g.name).Where (panels.Contains)));
	}
}
