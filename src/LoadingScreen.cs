using UnityEngine;
using System.Collections;

public class LoadingScreen : MonoBehaviour
{
	AsyncOperation async;
	// Use this for initialization
	IEnumerator Start()
	{
		// Start runs as a coroutine and yields on the async operation field.
		yield return async;
	}
	
	// Update is called once per frame
	void Update ()
	{		
	}
}
