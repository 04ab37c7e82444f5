/*
 * Removes its game object one second after DestroyEffect is called, through a delayed Invoke of
 * desroy.
 */
using UnityEngine;

public class DestroyPaticles : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	private void DestroyEffect(){
		Invoke ("desroy", 1f);
	}
	private void desroy(){
		Destroy (gameObject);
	}
}
