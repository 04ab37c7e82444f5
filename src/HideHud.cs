using UnityEngine;

public class HideHud : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Needs an active object tagged "Hud". Once it is hidden, a second call throws.
	/// </summary>
	void hidehud(){
		GameObject.FindWithTag("Hud").gameObject.SetActive(false);
	}
}
