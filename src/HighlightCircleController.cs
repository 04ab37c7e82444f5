/*
 * Shows a highlight mesh only while the player is within 10 units and hides it otherwise. The
 * player is looked up again each frame until found, so a player spawned after Start is still
 * picked up.
 */
using UnityEngine;

public class HighlightCircleController : MonoBehaviour {
    private GameObject player;
    private float detectionRange;
    private MeshRenderer meshRenderer;

    void Start () {
        player = GameObject.FindWithTag("Player");
        meshRenderer = GetComponent<MeshRenderer>();
        meshRenderer.enabled = false;
        detectionRange = 10f;
    }

    void Update () {
        if(player == null) {
            player = GameObject.FindWithTag("Player");
        }
        if(player != null && Vector3.Distance (transform.position, player.transform.position) < detectionRange) {
            // Writes the renderer flag only when its state actually changes.
            if(!meshRenderer.enabled) {
                meshRenderer.enabled = true;                
            }            
        }
        else if(meshRenderer.enabled) {
            meshRenderer.enabled = false;    
        }
    }
}
