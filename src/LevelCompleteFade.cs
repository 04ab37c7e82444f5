using UnityEngine;

public class LevelCompleteFade : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// Starts above zero because the fade grows in proportion to alpha, and zero would never
		// rise.
		gameObject.GetComponent<CanvasGroup> ().alpha = 0.078f;
	}
	
	// Update is called once per frame
	void Update () {
		
		if (gameObject.GetComponent<CanvasGroup> ().alpha < 1)
			gameObject.GetComponent<CanvasGroup> ().alpha += gameObject.GetComponent<CanvasGroup> ().alpha * Time.deltaTime * 2.5f;
		else 
			Destroy(GameObject.FindWithTag("LevelComplete"));
	}
}
