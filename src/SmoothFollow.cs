using UnityEngine;

/// <summary>
/// The follow camera. It keeps to the player's camera rig (the EmptyBody child that PlayerController
/// moves in and out for attacks), turned around the player by the chosen camera angle, and looks at
/// the player.
/// </summary>
public class SmoothFollow : MonoBehaviour {

	private Transform player;
	private Transform cameraRig;
	private float angle;
	private float damping;

	void Start () {
		player = GameObject.FindWithTag ("Player").transform;
		cameraRig = GameObject.Find ("EmptyBody").transform;
		damping = 5f;
		SetCameraAngle ();
	}

	void LateUpdate () {
		Vector3 wantedPosition = player.position + Quaternion.Euler (0f, angle, 0f) * (cameraRig.position - player.position);
		transform.position = Vector3.Lerp (transform.position, wantedPosition, Time.deltaTime * damping);
		transform.LookAt (player);
	}

	/// <summary>
	/// UserPrefs.currentCameraControl 1 to 8 turns the view in steps of 45 degrees; 1 is the rig's
	/// own view from behind.
	/// </summary>
	public void SetCameraAngle () {
		angle = (UserPrefs.currentCameraControl - 1) * 45f;
	}
}
