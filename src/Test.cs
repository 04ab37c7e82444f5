/*
 * Computes a value that falls linearly from 1 to 0 over timeToReduceSpeed seconds, timed from the
 * first Update.
 */
using UnityEngine;

public class Test : MonoBehaviour {
	float lerpStartingTime;
	bool isLerp;
	bool check;
	float timeToReduceSpeed = 6.0f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if(!check){
			check = true;
			lerpStartingTime = Time.time;
		}
	}
	
	void FixedUpdate(){
		if(isLerp){
			lerpCalulcate();
		}
	}
	
	float lerpCalulcate(){
		float timeSinceStart = Time.time - lerpStartingTime;
		float percentageComplete = timeSinceStart / timeToReduceSpeed;
		float currentValue = Mathf.Lerp(1.0f,0f,percentageComplete);
		
		
		// Lerp would hold at 0, but once six seconds have passed the value is reset to 1. At 3 s
		// it is 0.5.
		if(percentageComplete >= 1.0f){
			currentValue = 1.0f;
		}
		
		
		
		return currentValue;
	}
}
