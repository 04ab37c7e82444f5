using UnityEngine;

public class PunchAnimation : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{		
		// Plays a one-second scale shake on y with amount -5, once, when spawned.
		iTween.ShakeScale(gameObject, iTween.Hash("y", -5f, "time", 1));
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}
