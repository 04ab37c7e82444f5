using UnityEngine;

/// <summary>
/// The one live T: the scene's own if there is one, else made on a new GameObject. It is kept
/// across scene loads, so the game's state survives the switch from the menus into play.
/// </summary>
public class SingeltonBase<T> : MonoBehaviour where T : MonoBehaviour {

	private static T instance;

	public static T Instance {
		get {
			if (instance == null) {
				instance = (T)FindObjectOfType(typeof(T));
				if (instance == null) {
					instance = new GameObject(typeof(T).Name).AddComponent<T>();
				}
				DontDestroyOnLoad(instance.gameObject);
			}
			return instance;
		}
	}

	// A later copy (the boot scene loaded again) goes with its object before it starts.
	void OnEnable() {
		if (Instance != this) {
			enabled = false;
			Destroy(gameObject);
		}
	}
}
