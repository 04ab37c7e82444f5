using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Stands in for a UI button's persistent listeners: the object whose components receive the
/// button's events when the button itself has no handler of that name (EventTrigger/onClick target).
/// </summary>
public class UiTarget : MonoBehaviour {
	public GameObject target;
}

/// <summary>
/// Stands in for the quest detail's show/hide animation clip: the panel is scaled to zero while the
/// Animator's "goHide" is set (PlayerController reads that scale).
/// </summary>
public class HideAnimation : MonoBehaviour {
	void Update () {
		transform.localScale = GetComponent<Animator> ().GetBool ("goHide") ? Vector3.zero : Vector3.one;
	}
}

/// <summary>
/// The scenes and prefabs the scripts expect, built in code: only what they look up or act on.
/// Tests use the same: Scenes.Boot() (menu start) or Scenes.Play() (straight into the play scene).
/// </summary>
public static partial class Scenes {
	public const string BootScene = "MainMenu";
	public const string PlayScene = "Goat Sim Env_01";

	/// <summary>The things placed in the play scene: object name -> where it stands. The player starts at (0,0,0) facing +z.</summary>
	public static readonly Dictionary<string, Vector3> Spots = new Dictionary<string, Vector3> ();

	public static void Register () {
		Host.AddScene (BootScene, BuildBoot);
		Host.AddScene (PlayScene, BuildPlay);
		RegisterPrefabs ();
	}

	/// <summary>Empties the engine, registers everything and loads the boot scene.</summary>
	public static void Boot () {
		Host.Reset ();
		Register ();
		Host.LoadScene (BootScene);
	}

	/// <summary>Empties the engine, registers everything and loads the play scene directly.</summary>
	public static void Play () {
		Host.Reset ();
		Register ();
		Host.LoadScene (PlayScene);
	}

	// ---- helpers ----
	static GameObject Obj (string name, GameObject parent = null, string tag = null, params Type[] comps) {
		GameObject go = new GameObject (name);
		if (tag != null) go.tag = tag;
		if (parent != null) go.transform.SetParent (parent.transform, false);
		foreach (Type t in comps) go.AddComponent (t);
		return go;
	}
	static GameObject At (GameObject go, float x, float y, float z) {
		go.transform.localPosition = new Vector3 (x, y, z);
		return go;
	}
	static Text Label (string name, GameObject parent, string tag = null) { return Obj (name, parent, tag).AddComponent<Text> (); }
	static Image Img (string name, GameObject parent, string tag = null) { return Obj (name, parent, tag).AddComponent<Image> (); }
	static CanvasGroup Group (string name, GameObject parent, string tag = null) { return Obj (name, parent, tag).AddComponent<CanvasGroup> (); }
	/// <summary>A button: its own components get the event, else those of target (the play scene's Manager when null).</summary>
	static GameObject Button (string name, GameObject parent, GameObject target, params Type[] comps) {
		GameObject go = Obj (name, parent, null, comps);
		go.AddComponent<UiTarget> ().target = target;
		return go;
	}
	static SphereCollider Sphere (GameObject go, float radius, bool trigger) {
		SphereCollider c = go.AddComponent<SphereCollider> ();
		c.radius = radius;
		c.isTrigger = trigger;
		return c;
	}
	static BoxCollider Box (GameObject go, Vector3 size, bool trigger) {
		BoxCollider c = go.AddComponent<BoxCollider> ();
		c.size = size;
		c.isTrigger = trigger;
		return c;
	}
	static GameObject Prefab (string path) { return (GameObject)Resources.Load (path); }
}
