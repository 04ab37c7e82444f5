using UnityEngine;

/// <summary>
/// Shows the highlight ring only while the player is closer than detectionRange (10 units).
/// </summary>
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
        // The player reference is dereferenced here, before the null check below runs.
        if(Vector3.Distance (transform.position, player.transform.position) < detectionRange) {
            if(player == null) {
                player = GameObject.FindWithTag("Player");
            }
            // The enabled checks mean the renderer is only written when its state actually
            // changes.
            if(!meshRenderer.enabled) {
                meshRenderer.enabled = true;                
            }            
        }
        else if(meshRenderer.enabled) {
            meshRenderer.enabled = false;    
        }
    }
}
