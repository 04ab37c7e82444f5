/*
 * Pulses its object's scale with iTween: each two-second punch of 10 on every axis calls RePunch
 * when it completes, which starts the next, so the pulse repeats indefinitely.
 */
using UnityEngine;

public class ExclamationScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		iTween.PunchScale(gameObject,iTween.Hash("amount",new Vector3(10,10,10),"time",2,"oncomplete","RePunch"));
	}

	public void RePunch(){
		iTween.PunchScale(gameObject,iTween.Hash("amount",new Vector3(10,10,10),"time",2,"oncomplete","RePunch"));
	}

}
