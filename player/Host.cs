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

	// An object that the player can reach (touch, tap, contact): as in the engine, a hidden one can't be.
	static GameObject Shown(string path)
	{
		GameObject g = Object(path);
		if (g != null && !g.activeInHierarchy) { Engine.Print("host: " + path + " is hidden"); return null; }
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
		GameObject ga = Shown(a), gb = Shown(b);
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

	// A field or property of a script by name, public or not: the state that a job shows only as drawing or sound.
	static object Member(object o, string name)
	{
		const System.Reflection.BindingFlags all = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly;
		for (Type t = o.GetType(); t != null; t = t.BaseType)
		{
			if (t.GetField(name, all) != null) return t.GetField(name, all).GetValue(o);
			if (t.GetProperty(name, all) != null) return t.GetProperty(name, all).GetValue(o);
		}
		return "(no member " + name + ")";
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
				// click Path Label: the button under Path whose text is Label.
				if (g != null && w.Count > 2 && (g = g.GetComponentsInChildren<tk2dUIItem>(true).Select(i => i.gameObject).FirstOrDefault(b => b.GetComponentsInChildren<tk2dTextMesh>(true).Any(t => t.text == w[2]))) == null) Engine.Print("host: no button " + w[2] + " under " + arg);
				if (g != null)
				{
					tk2dUIItem item = g.GetComponent<tk2dUIItem>();
					if (item == null) Engine.Print("host: " + arg + " is not a button"); else try { item.SimulateClick(); } catch (Exception e) { Debug.LogException(e); }
					Engine.Frame();
				}
				break;
			case "touch":
			case "tap":
				g = Shown(arg);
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
				if (w.Count > 4) Input.mousePosition = p = new Vector2(float.Parse(w[3]) * Screen.width, float.Parse(w[4]) * Screen.height);
				FingerGestures.SimulateFingerUp(p, null); Input.SetKey(KeyCode.Mouse0, false); Engine.Frame();
				break;
			case "swipe":
				FingerGestures.SimulateSwipe((FingerGestures.SwipeDirection)Enum.Parse(typeof(FingerGestures.SwipeDirection), arg, true), w.Count > 2 ? Object(w[2]) : null);
				Engine.Frame();
				break;
			case "gesture": FingerGestures.SimulateCustomGesture(arg); Engine.Frame(); break;
			case "gui": GUI.click = arg; GUI.clickIndex = w.Count > 2 ? int.Parse(w[2]) : 0; Engine.Frame(); break;
			case "shown": Engine.Print("gui: " + string.Join(" | ", GUI.shown)); break;
			case "down":
			case "up":
				g = Object(arg);
				if (g != null && g.GetComponent<tk2dUIItem>() != null) try { if (w[0] == "down") g.GetComponent<tk2dUIItem>().SimulateDown(); else g.GetComponent<tk2dUIItem>().SimulateUp(); } catch (Exception e) { Debug.LogException(e); }
				Engine.Frame();
				break;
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
				if (g != null) Engine.Print(g.GetComponent<tk2dTextMesh>() == null ? "host: " + arg + " has no text" : "text " + arg + ": " + g.GetComponent<tk2dTextMesh>().text);
				break;
			case "active":
				g = Object(arg);
				if (g != null) Engine.Print(arg + (g.activeInHierarchy ? " is shown" : " is hidden"));
				break;
			case "where":
				g = Object(arg);
				if (g != null) Engine.Print(arg + " at " + g.transform.position);
				break;
			case "pose":
				g = Object(arg);
				if (g != null) Engine.Print(arg + " turned " + g.transform.localEulerAngles + " scale " + g.transform.localScale + (g.GetComponent<Rigidbody>() != null ? " velocity " + g.GetComponent<Rigidbody>().velocity : ""));
				break;
			case "signin": LORVETIX.GamesGrid.SignIn(w[1], w.Count > 2 ? w[2] : w[1]); Engine.Frame(); break;
			case "signout": LORVETIX.GamesGrid.SignOut(); Engine.Frame(); break;
			case "service":
				if (w.Count > 3) LORVETIX.GamesGrid.SetServiceData(w[1], w[2], w[3].Split(',').Select(kv => kv.Split('=')).ToDictionary(kv => kv[0], kv => kv.Length > 1 ? kv[1] : ""));
				else if (LORVETIX.GamesGrid.ServiceData.ContainsKey(arg))
					foreach (KeyValuePair<string, Dictionary<string, object>> r in LORVETIX.GamesGrid.ServiceData[arg].OrderBy(x => x.Key))
						Engine.Print("service " + arg + " " + r.Key + ": " + string.Join(",", r.Value.OrderBy(x => x.Key).Select(x => x.Key + "=" + x.Value)));
				break;
			case "achievements":
				Engine.Print("service " + arg + " achievements: " + string.Join(",", LORVETIX.GamesGrid.AchievementsOf(arg).Select(a => a.unlockableId + "=" + a.progress + (a.unlocked ? " unlocked" : ""))));
				break;
			case "reply":
				string[] rw = line.Trim().Split(new[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
				WebPage.Reply(rw[1], rw[2], rw.Length > 3 ? rw[3] : null);
				Engine.Frame();
				break;
			case "jscall":
				g = Object(arg);
				string call = w[2];
				if (g != null) g.GetComponent<LORVETIX.JSInterface>().MakeJSCall(call, w.Count > 3 ? w[3].Split(',').Select(kv => kv.Split('=')).ToDictionary(kv => kv[0], kv => (object)(kv.Length > 1 ? kv[1] : "")) : null, d => Engine.Print("jscall " + call + " answered: " + MiniJSON.Json.Serialize(d)));
				Engine.Frame();
				break;
			case "anim":
				g = Object(arg);
				Animator an = g == null ? null : g.GetComponent<Animator>();
				if (an != null) Engine.Print("anim " + arg + ": " + string.Join(" ", an.parameters.Where(x => true.Equals(x.Value)).Select(x => x.Key)));
				break;
			case "sprite":
				g = Object(arg);
				tk2dBaseSprite sp = g == null ? null : g.GetComponent<tk2dBaseSprite>();
				if (sp != null) Engine.Print("sprite " + arg + ": " + sp.spriteName + (sp is tk2dClippedSprite ? " clip " + ((tk2dClippedSprite)sp).ClipRect.height + (((tk2dClippedSprite)sp).ClipRect.x != 0 ? " x " + ((tk2dClippedSprite)sp).ClipRect.x.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) : "") : ""));
				break;
			case "get":
				g = Object(arg);
				Component gc = g == null ? null : g.GetComponents(typeof(Component)).FirstOrDefault(c => c.GetType().Name == w[2].Split('.')[0]);
				if (gc != null) Engine.Print(arg + " " + w[2] + " = " + string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}", Member(gc, w[2].Split('.')[1])));
				break;
			default: Engine.Print("host: unknown command " + w[0]); break;
		}
	}
}
