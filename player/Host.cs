// The engine player's part: the level table, the frame loop and the host's commands (input, contacts, reading state).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Host
{
	static bool levelsAdded;

	// Loads the level (by name; null is build index 0) as the player does at start.
	public static void Start(string level)
	{
		if (!levelsAdded) { Levels.Add(); levelsAdded = true; }
		int index = level == null ? 0 : Engine.levels.FindIndex(l => l.Key == level);
		if (index < 0) throw new ArgumentException("no level " + level);
		Engine.LoadNow(index, false);
		Engine.Frame();
	}

	static GameObject Object(string path)
	{
		GameObject g = Engine.FindAny(path);
		if (g == null) Engine.Print("host: no object " + path);
		return g;
	}

	static Vector2 ScreenPoint(GameObject g)
	{
		Camera cam = Camera.main;
		Vector3 at = g.GetComponent<Collider>() != null ? g.GetComponent<Collider>().bounds.center : g.transform.position;
		return cam == null ? Vector2.zero : (Vector2)cam.WorldToScreenPoint(at);
	}

	static void Press(KeyCode k)
	{
		Input.SetKey(k, true);
		Engine.Frame();
		Input.SetKey(k, false);
		Engine.Frame();
	}

	static void Contact(string message, string a, string b)
	{
		GameObject ga = Object(a), gb = Object(b);
		if (ga == null || gb == null) return;
		foreach (KeyValuePair<GameObject, GameObject> p in new[] { new KeyValuePair<GameObject, GameObject>(ga, gb), new KeyValuePair<GameObject, GameObject>(gb, ga) })
		{
			Collider other = p.Value.GetComponent<Collider>();
			object arg = message == "OnCollisionEnter" ? (object)new Collision { collider = other } : other;
			p.Key.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
			Rigidbody body = p.Key.GetComponent<Collider>() != null ? p.Key.GetComponent<Collider>().attachedRigidbody : null;
			if (body != null && body.gameObject != p.Key) body.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
		}
	}

	// Splits a command line into words; "quoted words" stay whole.
	static List<string> Words(string line)
	{
		List<string> words = new List<string>();
		string[] parts = line.Split('"');
		for (int i = 0; i < parts.Length; i++)
			if (i % 2 == 1) words.Add(parts[i]); else words.AddRange(parts[i].Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries));
		return words;
	}

	public static void Run(string line)
	{
		List<string> w = Words(line.Trim());
		if (w.Count == 0 || w[0].StartsWith("#")) return;
		string arg = w.Count > 1 ? w[1] : null;
		GameObject g;
		switch (w[0])
		{
			case "frames": Engine.Frames(int.Parse(arg)); break;
			case "wait": Engine.Frames((int)Math.Ceiling(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture) / Engine.frameStep)); break;
			case "key": Press((KeyCode)Enum.Parse(typeof(KeyCode), arg, true)); break;
			case "hold": Input.SetKey((KeyCode)Enum.Parse(typeof(KeyCode), arg, true), true); Engine.Frame(); break;
			case "release": Input.SetKey((KeyCode)Enum.Parse(typeof(KeyCode), arg, true), false); Engine.Frame(); break;
			case "click":
				g = Object(arg);
				if (g != null)
				{
					tk2dUIItem item = g.GetComponent<tk2dUIItem>();
					if (item == null) Engine.Print("host: " + arg + " is not a button"); else item.SimulateClick();
					Engine.Frame();
				}
				break;
			case "touch":
			case "tap":
				g = Object(arg);
				if (g == null) break;
				Vector2 at = ScreenPoint(g);
				Input.mousePosition = at;
				for (int i = 0; i < (w.Count > 2 ? int.Parse(w[2]) : 1); i++)
				{
					if (w[0] == "tap") FingerGestures.SimulateTap(at, g);
					else { FingerGestures.SimulateFingerDown(at, g); Input.SetKey(KeyCode.Mouse0, true); Engine.Frame(); FingerGestures.SimulateFingerUp(at, g); Input.SetKey(KeyCode.Mouse0, false); }
					Engine.Frame();
				}
				break;
			case "screen":
				Vector2 p = new Vector2(float.Parse(w[1]) * Screen.width, float.Parse(w[2]) * Screen.height);
				Input.mousePosition = p;
				FingerGestures.SimulateFingerDown(p, null); Input.SetKey(KeyCode.Mouse0, true); Engine.Frame();
				FingerGestures.SimulateFingerUp(p, null); Input.SetKey(KeyCode.Mouse0, false); Engine.Frame();
				break;
			case "swipe":
				FingerGestures.SimulateSwipe((FingerGestures.SwipeDirection)Enum.Parse(typeof(FingerGestures.SwipeDirection), arg, true), w.Count > 2 ? Object(w[2]) : null);
				Engine.Frame();
				break;
			case "gesture": FingerGestures.SimulateCustomGesture(arg); Engine.Frame(); break;
			case "gui": GUI.click = arg; Engine.Frame(); break;
			case "enter": Contact("OnTriggerEnter", w[1], w[2]); Engine.Frame(); break;
			case "exit": Contact("OnTriggerExit", w[1], w[2]); Engine.Frame(); break;
			case "hit": Contact("OnCollisionEnter", w[1], w[2]); Engine.Frame(); break;
			case "send":
				g = Object(arg);
				if (g != null) g.SendMessage(w[2], w.Count > 3 ? w[3] : null);
				Engine.Frame();
				break;
			case "level": Application.LoadLevel(arg); Engine.Frame(); break;
			case "prefs":
				foreach (KeyValuePair<string, int> pref in PlayerPrefs.All.OrderBy(x => x.Key)) Engine.Print("pref " + pref.Key + " = " + pref.Value);
				break;
			case "text":
				g = Object(arg);
				if (g != null) Engine.Print("text " + arg + ": " + g.GetComponent<tk2dTextMesh>().text);
				break;
			case "active":
				g = Object(arg);
				if (g != null) Engine.Print(arg + (g.activeInHierarchy ? " is shown" : " is hidden"));
				break;
			case "where":
				g = Object(arg);
				if (g != null) Engine.Print(arg + " at " + g.transform.position);
				break;
			default: Engine.Print("host: unknown command " + w[0]); break;
		}
	}
}
