using UnityEngine;

/// <summary>
/// The scene's own T (it carries the fields set in the scene); it is never made here.
/// </summary>
public class SingletonForScripts<T> : MonoBehaviour where T : MonoBehaviour {

	private static T instance;

	public static T Instance {
		get {
			if (instance == null) {
				instance = (T)FindObjectOfType(typeof(T));
			}
			return instance;
		}
	}
}
