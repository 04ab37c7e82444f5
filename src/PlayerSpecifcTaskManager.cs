/*
 * Runs the tagged player's special action when the button is pressed, chosen by the player's name:
 * a sabertooth plays its own animation and jumps, and a bear eats a fish spawned at its jaw before
 * the Manager's health check runs.
 */
using UnityEngine;

public class PlayerSpecifcTaskManager : MonoBehaviour {
	public GameObject fish;

	public GameObject position;
	private GameObject player;
	// Use this for initialization
	void Start () {
		player = GameObject.FindGameObjectWithTag ("Player");

		if (player.name.Contains("PlayerBear")) {
						position = player.GetComponent<jaw> ().Jaw;						
				}
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void onBtnClick()
	{
		if (player.name.Contains ("PlayerSabertooth")) {
			player.GetComponent<PlayerController>().playerSpecificAnimation();
			player.GetComponent<PlayerController>().IsJump=true;
						
				}
		else if(player.name.Contains ("PlayerBear"))
		{
			GameObject.FindWithTag("Player").GetComponent<PlayerController>().playerEat();
			// The fish is parented to the jaw so it follows the bear, and it is destroyed after 4
			// seconds.
			GameObject go = (GameObject) Instantiate (fish, position.transform.position, Quaternion.Euler(0,0,90));
			go.transform.parent= position.transform;
			Destroy(go,4f);
			GameObject.Find("Manager").GetComponent<EventHandler>().healthCheck();

		}
	
	}
}
