/*
 * Empty MonoBehaviour whose Start and Update callbacks do nothing.
 */
using UnityEngine;

public class UpdateCoins : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
