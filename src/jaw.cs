using UnityEngine;

/// <summary>
/// Sits on the bear player and names its jaw point, where PlayerSpecifcTaskManager puts the fish.
/// </summary>
public class jaw : MonoBehaviour {
	public GameObject Jaw;
}
