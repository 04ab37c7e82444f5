using UnityEngine;

public class OcclusionController : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Unity reads one entry per layer, so all 32 are needed; a zero entry uses the camera's
        // far clip plane.
        float[] distances = new float[32];
        distances[8] = 100;  // Layer 8
        distances[9] = 900;  // Layer 9
        distances[10] = 40;  // Layer 10
        distances[11] = 100;  // Layer 11
        distances[12] = 100;  // Layer 12

        Camera.main.layerCullDistances = distances;
	}
	
}
