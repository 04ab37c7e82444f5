// Stand-in for the engine's (Unity's) other components and assets: Animator (parameters and the
// host's animation events), ParticleSystem, renderers, textures and sprites, GUI drawing (recorded,
// not drawn), CanvasGroup, and the uGUI widgets Text, Image, Slider, Toggle.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		readonly List<Tuple<string, string, float, float>> events = new List<Tuple<string, string, float, float>>();

		// The host's scene: when the bool turns true, the message is sent after the delay, as an
		// animation event on the state that the bool enters; a looping state (length > 0) sends it
		// again each length seconds while the bool stays true.
		public void AddEvent(string boolParameter, string message, float delay = 0f, float length = 0f) { events.Add(Tuple.Create(boolParameter, message, delay, length)); }

		T Get<T>(string name) { object v; return parameters.TryGetValue(name, out v) && v is T ? (T)v : default(T); }
		public bool GetBool(string name) { return Get<bool>(name); }
		public float GetFloat(string name) { return Get<float>(name); }
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public void SetBool(string name, bool value)
		{
			bool was = GetBool(name);
			parameters[name] = value;
			if (!value || was) return;
			foreach (Tuple<string, string, float, float> e in events)
				if (e.Item1 == name) EventRunner.For(gameObject).Later(e, e.Item3);
		}

		// Delivers animation events through the engine's own Invoke: the first once its state has
		// been entered, the repeats of a looping state only while the bool stays true.
		internal class EventRunner : MonoBehaviour
		{
			class Due { public Tuple<string, string, float, float> e; public float at; public bool repeat; }
			readonly List<Due> due = new List<Due>();
			internal static EventRunner For(GameObject g) { return g.GetComponent<EventRunner>() ?? g.AddComponent<EventRunner>(); }
			internal void Later(Tuple<string, string, float, float> e, float delay, bool repeat = false)
			{
				if (delay <= 0f) { Fire(e); return; }
				due.Add(new Due { e = e, at = Time.time + delay, repeat = repeat }); Invoke("FireDue", delay);
			}
			void FireDue()
			{
				Due next = due.OrderBy(d => d.at).First();
				due.Remove(next);
				if (!next.repeat || GetComponent<Animator>().GetBool(next.e.Item1)) Fire(next.e);
			}
			void Fire(Tuple<string, string, float, float> e)
			{
				gameObject.SendMessage(e.Item2, null, SendMessageOptions.DontRequireReceiver);
				if (e.Item4 > 0f) Later(e, e.Item4, true);
			}
		}
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public bool loop = true, playOnAwake = true, enableEmission = true;
		public float duration = 1f, startLifetime = 1f;
		float playedAt;
		public void Play() { isPlaying = true; playedAt = Time.time; }
		public void Stop() { isPlaying = false; }
		// Alive while it plays; one that does not loop stops emitting after its duration and is gone once its last particles die.
		public bool IsAlive() { return isPlaying && (loop || Time.time < playedAt + duration + startLifetime); }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}
	public class MeshRenderer : Renderer { }

	public class Texture : Object
	{
		public Texture(string name) { this.name = name; }
	}
	public class Sprite : Object
	{
		public Sprite(string name) { this.name = name; }
	}

	public class AudioClip : Object { public AudioClip(string name) { this.name = name; } }
	public class AudioSource : Behaviour
	{
		public readonly List<AudioClip> Played = new List<AudioClip>(); // what it was asked to play (recorded, not heard)
		public AudioClip clip; public bool loop, mute, isPlaying;
		public void Play() { isPlaying = true; Played.Add(clip); }
		public void PlayOneShot(AudioClip c) { Played.Add(c); }
	}

	public enum ScaleMode { ScaleToFit }
	public static class GUI
	{
		// What OnGUI drew this frame: where, and which texture.
		public static readonly List<KeyValuePair<Rect, Texture>> Drawn = new List<KeyValuePair<Rect, Texture>>();
		public static void DrawTexture(Rect position, Texture image) { Drawn.Add(new KeyValuePair<Rect, Texture>(position, image)); }
		public static void DrawTexture(Rect position, Texture image, ScaleMode mode) { DrawTexture(position, image); }
	}

	public class GUITexture : Behaviour
	{
		public Color color = Color.white;
	}

	public class CanvasGroup : Component
	{
		float alphaValue = 1f;
		public float alpha { get { return alphaValue; } set { alphaValue = Mathf.Clamp01(value); } }
		public bool interactable = true, blocksRaycasts = true;
	}

	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour { public Color color = Color.white; }
	public class Text : Graphic { public string text = ""; }

	public class Image : Graphic
	{
		float fill = 1f;
		public Sprite sprite;
		public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
	}

	public class Selectable : Behaviour { }

	public class Slider : Selectable
	{
		float current;
		public float value { get { return current; } set { current = Mathf.Clamp01(value); } }
	}

	public class Toggle : Selectable { public bool isOn; }
}

namespace UnityEngine.EventSystems
{
}
