/*
 * Plain data class that holds an animal ID with a position and rotation; unlike PowerUpBO, it is
 * not a component.
 */
using UnityEngine;

public class PreyBO {
	public int animalID;
	public Vector3 animalPosition;
	public Quaternion animalRotation;
}
