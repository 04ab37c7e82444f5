/*
 * A breakable cage holding a wolf. Each getHit call wears down endurance, and the breaking hit
 * hides the cage, scatters four pieces and frees the wolf that matches the chosen player. It also
 * grants coins, experience and possibly quest progress through components on the Manager-tagged
 * object. The smoke prefab is loaded in Start, so getHit relies on Start having run. Once broken,
 * further hits do nothing.
 */
using UnityEngine;

public class CageController : MonoBehaviour {
    private GameObject smokeEffect;
    private bool isDestroyed;
    /// <summary>
    /// Hits absorbed before breaking. Starting at 2, the first two calls take it to 1 and then 0,
    /// and the third call breaks the cage.
    /// </summary>
    private int endurance;

    void Start () {
        smokeEffect = (GameObject)Resources.Load ("Effects/WolfSelectionSmokeEffect");
        endurance = 2;
        isDestroyed = false;
    }

    public void getHit() {
        if(!isDestroyed) {
            if(endurance > 0) {
                endurance -= 1;
            }
            else {
                // Set first so that hits during the five-second wait before destruction do not
                // spawn pieces or pay rewards again.
                isDestroyed = true;                   
                Instantiate (smokeEffect, transform.position, smokeEffect.transform.rotation);

                // Disabling the collider and both meshes makes the cage vanish at once, while the
                // object itself lingers until the delayed Destroy.
                GetComponent<BoxCollider> ().enabled = false;
                transform.FindChild("iron_cage").GetComponent<MeshRenderer> ().enabled = false;
                transform.FindChild ("door").GetComponent<MeshRenderer> ().enabled = false;

                // Pieces appear 4 units above the cage centre, offset 2 units along +x, -x, +z and
                // -z. With the cage at (10, 0, 5), they spawn at (12, 4, 5), (8, 4, 5), (10, 4, 7)
                // and (10, 4, 3).
                Vector3 tempSpawnPos = new Vector3 (this.transform.position.x + 2, this.transform.position.y + 4, this.transform.position.z);
                Instantiate (Resources.Load ("EnvrionmentRelated/CagePiece"), tempSpawnPos, Quaternion.identity);

                tempSpawnPos = new Vector3 (this.transform.position.x - 2, this.transform.position.y + 4, this.transform.position.z);
                Instantiate (Resources.Load ("EnvrionmentRelated/CagePiece"), tempSpawnPos, Quaternion.identity);

                tempSpawnPos = new Vector3 (this.transform.position.x, this.transform.position.y + 4, this.transform.position.z + 2);
                Instantiate (Resources.Load ("EnvrionmentRelated/CagePiece"), tempSpawnPos, Quaternion.identity);

                tempSpawnPos = new Vector3 (this.transform.position.x, this.transform.position.y + 4, this.transform.position.z - 2);
                Instantiate (Resources.Load ("EnvrionmentRelated/CagePiece"), tempSpawnPos, Quaternion.identity);

                // playerID picks which caged wolf child is freed and which quest key is reported.
                // Each branch pays the same 20 coins and 10 XP; any other id frees no animal and
                // pays nothing.
                if(UserPrefs.playerID == 0) {      
                    transform.FindChild ("OriginalWolf").GetComponent<CageTrappedAnimal> ().setAnimalFree ();
                    GameObject.FindWithTag ("Manager").GetComponent<EventHandler> ().SetExtraScore ("+" + 20.ToString () + "$");
                    UserPrefs.totalCoins += 20;
                    GameObject.FindWithTag ("Manager").GetComponent<ExperienceManager>().saveExp(10);
                    GameObject.FindWithTag ("Manager").GetComponent<EventHandler> ().SetExtraXP ("+" + 10.ToString () + "XP");                    
                    // Quest progress is recorded only while quest 3 or 11 is current.
                    if(ExperienceManager.currentQuest == 3 || ExperienceManager.currentQuest == 11) {
                         GameObject.FindWithTag ("Manager").GetComponent<QuestManager> ().updateQuest ("CageTrappedOriginalWolf");
                    }
                }
                else if(UserPrefs.playerID == 1) { 
                    transform.FindChild ("BigWolf").GetComponent<CageTrappedAnimal> ().setAnimalFree ();
                    GameObject.FindWithTag ("Manager").GetComponent<EventHandler> ().SetExtraScore ("+" + 20.ToString () + "$");
                    UserPrefs.totalCoins += 20;
                    GameObject.FindWithTag ("Manager").GetComponent<ExperienceManager>().saveExp(10);
                    GameObject.FindWithTag ("Manager").GetComponent<EventHandler> ().SetExtraXP ("+" + 10.ToString () + "XP");                    
                    if(ExperienceManager.currentQuest == 3 || ExperienceManager.currentQuest == 11) {
                         GameObject.FindWithTag ("Manager").GetComponent<QuestManager> ().updateQuest ("CageTrappedBigWolf");
                    }
                }    
                else if(UserPrefs.playerID == 2) {                         
                    transform.FindChild ("RoboticWolf").GetComponent<CageTrappedAnimal> ().setAnimalFree ();
                    GameObject.FindWithTag ("Manager").GetComponent<EventHandler> ().SetExtraScore ("+" + 20.ToString () + "$");
                    UserPrefs.totalCoins += 20;
                    GameObject.FindWithTag ("Manager").GetComponent<ExperienceManager>().saveExp(10);
                    GameObject.FindWithTag ("Manager").GetComponent<EventHandler> ().SetExtraXP ("+" + 10.ToString () + "XP");                    
                    if(ExperienceManager.currentQuest == 3 || ExperienceManager.currentQuest == 11) {
                         GameObject.FindWithTag ("Manager").GetComponent<QuestManager> ().updateQuest ("CageTrappedRoboticWolf");
                    }
                }                           
                // Removes the cage and all its children five seconds later. The spawned pieces are
                // separate objects and are not affected.
                Destroy (gameObject, 5.0f);
            }
        }
    }
}
