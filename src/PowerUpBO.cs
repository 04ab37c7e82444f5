/*
 * Component that holds a power-up's ID with a position and rotation and has no behaviour of its
 * own.
 */
using UnityEngine;

public class PowerUpBO : MonoBehaviour {
	public int powerUpID;
	public Vector3 powerUpPosition;
	public Quaternion powerUpRotation;
}
