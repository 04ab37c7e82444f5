// Stands in for EasyMobileJoystick, the touch joystick plug-in. The scene tags its object
// "Joystick"; the host sets `position` (x to the right, y forward, each -1..1) as a finger would.
using UnityEngine;

public class EasyMobileJoystick : MonoBehaviour
{
	public Vector2 position;
}
