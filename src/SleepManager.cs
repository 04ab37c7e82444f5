/*
 * Handles the sleep button: once CanSleep is true, the tagged player plays its sleep animation and
 * the sleeping place hides its panel; otherwise a message shows for 3 seconds.
 */
using UnityEngine;

public class SleepManager : MonoBehaviour {

	private GameObject player;
	private bool canSleep;


	public GameObject sleepText;

	public bool CanSleep {
				get {
						return this.canSleep;
				}
				set {
						canSleep = value;
				}
		}
	// Use this for initialization
	void Start () {
		player = GameObject.FindGameObjectWithTag ("Player");
		sleepText.SetActive (false);
		}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void onSleepBtnClick()
	{
		if (canSleep) {
						player.GetComponent<PlayerController> ().sleepAnimation ();
						GameObject.FindGameObjectWithTag ("SleepingPlace").GetComponent<SleepController> ().hidePanel ();
				} 
		else {
						// Skipping while the message is visible stops repeated clicks from
						// scheduling extra hide calls.
						if(!sleepText.activeSelf)
						{
								sleepText.SetActive (true);
								Invoke("setSleepTextFalse",3f);
						
						}
			}
	}

	private void setSleepTextFalse()
	{
		sleepText.SetActive(false);
	}
}
