/*
 * Makes an item bob between world heights 0.4 and 1 once setSwitch(true) turns it on, and reverses
 * direction at each limit.
 */
using UnityEngine;

public class AttackBuffItemController : MonoBehaviour {

	private Transform effectTransform;

	private float upperHeightLimit;
	private float lowerHeightLimit;
	private float translateFactor;
	private bool translateDirection;

	private bool turnOn;

	// Use this for initialization
	void Awake () {
		effectTransform = transform;
		upperHeightLimit = 1f;
		lowerHeightLimit = 0.4f;
		translateFactor = 0.2f;
		translateDirection = false;
		turnOn = false;
	}

	// Update is called once per frame
	void LateUpdate () {
		if (turnOn)
		{
			// Movement is along the object's local x axis while the limits are checked on world y,
			// so the bob is vertical only if local +x points down. At 0.2 units per second, a full
			// 0.6-unit sweep takes 3 seconds.
			if (translateDirection)
			{
				if (effectTransform.position.y > lowerHeightLimit)
					effectTransform.Translate (new Vector3 (Time.deltaTime * translateFactor, 0, 0));
				else
					translateDirection = false;
			} else
			{
				if (effectTransform.position.y < upperHeightLimit)
					effectTransform.Translate (new Vector3 (Time.deltaTime * -translateFactor, 0, 0));
				else
					translateDirection = true;
			}
		}
	}

	public void setSwitch (bool mode)
	{
		turnOn = mode;
	}
}
