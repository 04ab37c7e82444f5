// Stands in for iTween, the tween plug-in: a small working replacement written from the scripts'
// calls (Hash, MoveTo, MoveFrom, PunchScale, ShakeScale, FadeTo). Each tween is an iTween component
// on the target that moves, scales or fades it over "time" seconds in Update, then sends
// "oncomplete" to the target by SendMessage. A new tween replaces a running one of the same kind.
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class iTween : MonoBehaviour
{
	string kind;
	float duration, elapsed;
	bool isLocal, hasLookTarget;
	Vector3 from, to, amount, lookTarget;
	float fromAlpha, toAlpha;
	string onComplete;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	// Keys: position, or x/y/z for single axes; islocal; looktarget; time; oncomplete.
	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween tween = Launch(target, "move", args);
		tween.from = tween.Position();
		tween.to = Axes(args, args.ContainsKey("position") ? (Vector3)args["position"] : tween.from);
	}

	// Keys as MoveTo: the object jumps to the given place and moves back to where it was.
	public static void MoveFrom(GameObject target, Hashtable args)
	{
		iTween tween = Launch(target, "move", args);
		tween.to = tween.Position();
		tween.from = Axes(args, args.ContainsKey("position") ? (Vector3)args["position"] : tween.to);
		tween.Apply(0f);
	}

	// Keys: amount, or x/y/z; time; oncomplete. The scale swings by amount and settles back.
	public static void PunchScale(GameObject target, Hashtable args)
	{
		iTween tween = Launch(target, "punchscale", args);
		tween.from = target.transform.localScale;
		tween.amount = Axes(args, args.ContainsKey("amount") ? (Vector3)args["amount"] : Vector3.zero);
	}

	// Keys as PunchScale: the scale shakes randomly within amount, less and less, and settles back.
	public static void ShakeScale(GameObject target, Hashtable args)
	{
		iTween tween = Launch(target, "shakescale", args);
		tween.from = target.transform.localScale;
		tween.amount = Axes(args, args.ContainsKey("amount") ? (Vector3)args["amount"] : Vector3.zero);
	}

	// Fades the target's UI Text to alpha over time seconds.
	public static void FadeTo(GameObject target, float alpha, float time)
	{
		iTween tween = Launch(target, "fade", Hash("time", time));
		tween.fromAlpha = target.GetComponent<Text>().color.a;
		tween.toAlpha = alpha;
	}

	static iTween Launch(GameObject target, string kind, Hashtable args)
	{
		foreach (iTween running in target.GetComponents<iTween>())
			if (running.kind == kind) Destroy(running);
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.duration = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
		tween.isLocal = args.ContainsKey("islocal") && (bool)args["islocal"];
		tween.hasLookTarget = args.ContainsKey("looktarget");
		if (tween.hasLookTarget) tween.lookTarget = (Vector3)args["looktarget"];
		tween.onComplete = args.ContainsKey("oncomplete") ? (string)args["oncomplete"] : null;
		return tween;
	}

	// x, y and z keys replace single axes of the vector.
	static Vector3 Axes(Hashtable args, Vector3 v)
	{
		if (args.ContainsKey("x")) v.x = Convert.ToSingle(args["x"]);
		if (args.ContainsKey("y")) v.y = Convert.ToSingle(args["y"]);
		if (args.ContainsKey("z")) v.z = Convert.ToSingle(args["z"]);
		return v;
	}

	Vector3 Position() { return isLocal ? transform.localPosition : transform.position; }

	void Update()
	{
		elapsed += Time.deltaTime;
		float t = duration > 0f ? Mathf.Clamp01(elapsed / duration) : 1f;
		Apply(t);
		if (t >= 1f)
		{
			Destroy(this);
			if (onComplete != null) gameObject.SendMessage(onComplete);
		}
	}

	void Apply(float t)
	{
		if (kind == "move")
		{
			Vector3 p = Vector3.Lerp(from, to, t);
			if (isLocal) transform.localPosition = p; else transform.position = p;
			if (hasLookTarget) transform.LookAt(lookTarget);
		}
		else if (kind == "punchscale")
			transform.localScale = from + amount * (Mathf.Sin(t * Mathf.PI * 3f) * (1f - t));
		else if (kind == "shakescale")
			transform.localScale = from + amount * (UnityEngine.Random.Range(-1f, 1f) * (1f - t));
		else if (kind == "fade")
		{
			Text text = GetComponent<Text>();
			Color c = text.color;
			c.a = Mathf.Lerp(fromAlpha, toAlpha, t);
			text.color = c;
		}
	}
}
