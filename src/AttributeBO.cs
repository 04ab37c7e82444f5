/*
 * Plain data holder that pairs a walk speed with a run speed.
 */
using UnityEngine;

public class AttributeBO {
	public float walkSpeed,runSpeed;
}
