using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: boots the game's first scene and runs typed commands from standard input, one a line:
/// wait S | stick X Y | press OBJECT METHOD [ARG] | tap X Y | print
/// </summary>
public static class Program {
	static readonly CultureInfo inv = CultureInfo.InvariantCulture;

	public static void Main () {
		// The saved progress stays in the engine's default folder (animal-game under the system's
		// temp folder), so each run goes on from the last.
		Scenes.Boot ();
		string line;
		while ((line = Console.ReadLine ()) != null) {
			string[] w = line.Split ((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0 || w[0].StartsWith ("#")) continue;
			Console.WriteLine ("> " + line.Trim ());
			try {
				Run (w);
			} catch (Exception e) {
				Console.WriteLine ("error: " + e.GetType ().Name + ": " + e.Message);
			}
		}
	}

	static readonly HashSet<GameObject> held = new HashSet<GameObject> ();

	static float F (string s) { return float.Parse (s, inv); }

	static void Run (string[] w) {
		switch (w[0]) {
		case "wait":
			Wait (F (w[1]));
			break;
		case "stick":
			GameObject joystick = GameObject.FindWithTag ("Joystick");
			if (joystick == null) Console.WriteLine ("no joystick in this scene");
			else joystick.GetComponent<EasyMobileJoystick> ().position = new Vector2 (F (w[1]), F (w[2]));
			break;
		case "press":
			Press (w[1], w[2], w.Length > 3 ? w[3] : null);
			break;
		case "tap":
			Host.Tap (F (w[1]), F (w[2]));
			break;
		case "print":
			Print ();
			break;
		default:
			Console.WriteLine ("unknown command: " + w[0]);
			break;
		}
	}

	/// <summary>Runs the frames of S seconds; an exception that reaches the start (the engine stand-in logs a script's own) is reported once per message and the frames go on.</summary>
	static void Wait (float seconds) {
		Dictionary<string, int> errors = new Dictionary<string, int> ();
		for (float t = 0; t < seconds - 1e-4f; t += Host.FrameTime) {
			try {
				Host.Step ();
			} catch (Exception e) {
				string where = e.StackTrace == null ? "" : e.StackTrace.Split ('\n')[0].Trim ();
				string key = e.GetType ().Name + ": " + e.Message + " " + where;
				errors[key] = errors.ContainsKey (key) ? errors[key] + 1 : 1;
			}
		}
		foreach (KeyValuePair<string, int> e in errors)
			Console.WriteLine ("error (" + e.Value + " frames): " + e.Key);
	}

	/// <summary>
	/// A button or pointer event as the UI sends it: the named method on the object's components,
	/// else on those of the button's target (UiTarget); a GameObject parameter gets the object itself,
	/// another parameter gets ARG. "press NAME Toggle" flips a Toggle, as a tap on it does.
	/// A CanvasGroup on or above the object that is not interactable or blocks no raycasts lets no press through;
	/// a release ("...Up") still reaches the object that took the press ("...Down"), as the UI sends it.
	/// </summary>
	public static bool Press (string objectName, string method, string arg = null) {
		GameObject go = GameObject.Find (objectName);
		if (go == null) {
			Console.WriteLine ("no object " + objectName);
			return false;
		}
		CanvasGroup shut = method.EndsWith ("Up") && held.Remove (go) ? null : Shut (go);
		if (shut != null) {
			Console.WriteLine (objectName + " can't be pressed now: " + shut.name + " lets no click through");
			return false;
		}
		if (method.EndsWith ("Down")) held.Add (go);
		Toggle toggle = go.GetComponent<Toggle> ();
		if (toggle != null && method == "Toggle") {
			toggle.isOn = !toggle.isOn;
			return true;
		}
		bool done = Send (go, go, method, arg);
		UiTarget target = go.GetComponent<UiTarget> ();
		if (!done && target != null && target.target != null)
			done = Send (target.target, go, method, arg);
		if (!done)
			Console.WriteLine (objectName + " has no handler " + method);
		return done;
	}

	/// <summary>The CanvasGroup on the object or above it that shuts it off from the UI's clicks.</summary>
	static CanvasGroup Shut (GameObject go) {
		for (Transform t = go.transform; t != null; t = t.parent) {
			CanvasGroup g = t.GetComponent<CanvasGroup> ();
			if (g != null && (!g.interactable || !g.blocksRaycasts)) return g;
		}
		return null;
	}

	static bool Send (GameObject receiver, GameObject pressed, string method, string arg) {
		bool done = false;
		foreach (Component c in receiver.GetComponents<Component> ().ToList ()) {
			MethodInfo m = null;
			for (Type k = c.GetType (); k != null && m == null; k = k.BaseType)
				m = k.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault (x => x.Name == method && x.GetParameters ().Length <= 1);
			if (m == null) continue;
			ParameterInfo[] ps = m.GetParameters ();
			object[] args = null;
			if (ps.Length == 1) {
				Type p = ps[0].ParameterType;
				args = new[] { p == typeof (GameObject) ? pressed : arg == null ? (p.IsValueType ? Activator.CreateInstance (p) : null) : Convert.ChangeType (arg, p, inv) };
			}
			try {
				m.Invoke (c, args);
			} catch (TargetInvocationException e) {
				Console.WriteLine ("error in " + c.GetType ().Name + "." + method + ": " + e.InnerException.GetType ().Name + ": " + e.InnerException.Message
					+ " " + (e.InnerException.StackTrace ?? "").Split ('\n')[0].Trim ());
			}
			done = true;
		}
		return done;
	}

	static string Fill (string tag) {
		GameObject go = GameObject.FindWithTag (tag);
		return go == null ? "-" : go.GetComponent<Image> ().fillAmount.ToString ("0.00", inv);
	}

	static void Print () {
		GameObject player = GameObject.FindWithTag ("Player");
		Console.WriteLine ("scene: " + Application.loadedLevelName
			+ " | state: " + SingeltonBase<GameManager>.Instance.GetCurrentGameState ()
			+ " | coins: " + UserPrefs.totalCoins
			+ " | level: " + ExperienceManager.currentExpLevel + " xp: " + ExperienceManager.currentExpPoints.ToString ("0.##", inv)
			+ "/" + ExperienceManager.expNeeded.ToString ("0.##", inv)
			+ " | quest: " + (ExperienceManager.currentQuest + 1) + " (" + Constants.currentQuestCount + " left)"
			+ " | health: " + Fill ("HealthBar") + " energy: " + Fill ("EnergyBar") + " hunger: " + Fill ("HungerBar")
			+ " | stealth: " + UserPrefs.stealthCounter
			+ " | player: " + (player == null ? "-" : player.transform.position.ToString ()));
	}
}
