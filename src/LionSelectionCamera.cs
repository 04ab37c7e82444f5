using UnityEngine;

/// <summary>
/// Marks the main camera of the animal selection; the selection scripts look it up.
/// </summary>
public class LionSelectionCamera : MonoBehaviour {
}
