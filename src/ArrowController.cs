/*
 * Points a hint arrow at the nearest objective for the current area. Start caches tagged objects
 * once and hides the arrow's mesh. EnableHintArrow chooses a target and shows the mesh, HideArrow
 * hides it again, and LateUpdate keeps the arrow turned toward the target while the mesh is
 * visible. The candidate arrays are filled only in Start, so objects tagged later are never
 * targets.
 */
using System.Linq;
using UnityEngine;
using System.Collections.Generic;

public class ArrowController : MonoBehaviour {    
    private GameObject arrow;
    private GameObject[] fruitTrees;
    private GameObject[] breakableTrees;
    private GameObject[] ponds;
    private GameObject currTarget;
    private GameObject player;
    private MeshRenderer arrowRend;
    /// <summary>
    /// Keyed by distance from the player, so after filling, the first entry is the closest
    /// candidate. It is cleared before each refill.
    /// </summary>
    private SortedDictionary<float, GameObject> targets;

    void Start () {
        arrow = GameObject.FindWithTag ("AlignedArrow");
        fruitTrees = GameObject.FindGameObjectsWithTag ("FruitTree");
        breakableTrees = GameObject.FindGameObjectsWithTag ("BreakableTree");
        ponds = GameObject.FindGameObjectsWithTag ("Water");
        targets = new SortedDictionary<float, GameObject>();
        player = GameObject.FindWithTag ("Player");
        if (arrow != null) {
            // The visible mesh sits on the arrow's first child. Showing and hiding toggle that
            // renderer rather than the arrow object, which stays active.
            arrowRend = arrow.transform.GetChild(0).gameObject.GetComponent<MeshRenderer> ();
            arrowRend.enabled = false;
        }        
	}

    void LateUpdate () {
        // Runs after the frame's Update calls, so the arrow turns toward where the target is after
        // this frame's movement.
        if (arrow != null && arrowRend.enabled && currTarget != null) {            
            arrow.transform.LookAt (currTarget.transform.position);           
        }               
    }

    public void EnableHintArrow(int areaId) {
        // Falls back to a lookup when Start found no arrow, so the renderer is set before it is
        // enabled below.
        if (arrow == null) {            
            arrow = GameObject.FindWithTag ("AlignedArrow");
            arrowRend = arrow.transform.GetChild(0).gameObject.GetComponent<MeshRenderer> ();
        }
        targets.Clear ();
        if (areaId == 0 || areaId == 2) {
            foreach (GameObject fruitTree in fruitTrees) {
                // Trees destroyed since Start compare equal to null in Unity and are skipped.
                if (fruitTree != null) {
                    targets.Add (Vector3.Distance (player.transform.position, fruitTree.transform.position), fruitTree);
                }
            }
            currTarget = targets.First ().Value;
        } 
        else if(areaId == 1 || areaId == 3) {
            foreach (GameObject pond in ponds) {
                if (pond != null) {
                    targets.Add (Vector3.Distance (player.transform.position, pond.transform.position), pond);
                }
            }
            currTarget = targets.First ().Value;
        }
        else if(areaId == 4 || areaId == 6) {
            currTarget = GameObject.FindWithTag ("Mate");
        }
        else if(areaId == 5 || areaId == 7) {
            foreach (GameObject breakableTree in breakableTrees) {
                if (breakableTree != null) {
                    targets.Add (Vector3.Distance (player.transform.position, breakableTree.transform.position), breakableTree);
                }
            }
            currTarget = targets.First ().Value;
        }
        arrowRend.enabled = true;
    }

    public void HideArrow () {
        if (arrow == null) {            
            arrow = GameObject.FindWithTag ("AlignedArrow");
            arrowRend = arrow.transform.GetChild(0).gameObject.GetComponent<MeshRenderer> ();
        }
        arrowRend = arrow.transform.GetChild(0).gameObject.GetComponent<MeshRenderer> ();
        arrowRend.enabled = false;
    }
}
