using UnityEngine;
using System.Collections;
using UnityEngine.UI;
/*
 Script for Fourth Screen - Player Selection Screen 
 */

public class PlayerSelectionScriptNew : MonoBehaviour{

     public GameObject camera;
     LionSelectionCamera selectionScript;    
     public Hashtable ht;
     public GameObject panel1, panel2;
     /// <summary>
     /// One camera position per animal used (0 to 2, as the Constants arrays and the unlock array);
     /// the bounds checks below stop at the third.
     /// </summary>
     private string[] playSelectionArray = new string[] {
        "pos1",
        "pos2",
        "pos3",
        "pos4"};
    

    // Use this for initialization
    void Start () {

        panel1 = GameObject.Find("next");
        panel2 = GameObject.Find("prev");
        // The counter starts at 0, so "prev" starts hidden.
        panel2.SetActive(false);
        camera = GameObject.FindWithTag("MainCamera").gameObject;
        ht = new Hashtable();
        // Start always resets to the first animal and overwrites the saved player id.
        currentSelectedPLayercount = 0;
        UserPrefs.playerID = 0;
        GetComponentInParent<PlayerSelectionListener>().SetStats(UserPrefs.playerID);

    }
    

    /// <summary>
    /// Update this instance on player selection script.
    /// </summary>
    void Update () {
	    
	}
    /// <summary>
    /// Selects the next player and moves the camera to its position.
    /// </summary>
     public void NextOnCLick()
     {
         // Stops at the third animal.
         if (currentSelectedPLayercount+1 < 3)
         {
             currentSelectedPLayercount++;
             UserPrefs.playerID = currentSelectedPLayercount;
             // A fresh table for each move; the camera glides over 5 seconds while turning to face
             // the target.
             ht = new Hashtable();
             ht.Add("time", 5);
             ht.Add("axis", "x");
             ht.Add("looktarget", GameObject.Find(playSelectionArray[currentSelectedPLayercount]).gameObject.transform.position);
             ht.Add("position", GameObject.Find(playSelectionArray[currentSelectedPLayercount]).gameObject.transform.position);
             iTween.MoveTo(camera.gameObject, ht);
             GetComponentInParent<PlayerSelectionListener>().SetStats(currentSelectedPLayercount);
         }

         // At the last position only "prev" stays visible; otherwise both buttons are shown.
         if (currentSelectedPLayercount == 2)
         {
             panel1.SetActive(false);
             panel2.SetActive(true);
         }
         else{
             panel1.SetActive(true);
             panel2.SetActive(true);
         }
         
     }

     /// <summary>
     /// Selects the previous player and moves the camera to its position.
     /// </summary>
     public void PreviousOnCLick()
     {

         if (currentSelectedPLayercount - 1 >= 0)
         {
             currentSelectedPLayercount--;
             UserPrefs.playerID = currentSelectedPLayercount;
             ht = new Hashtable();
             ht.Add("time", 5);
             ht.Add("axis", "x");
             ht.Add("looktarget", GameObject.Find(playSelectionArray[currentSelectedPLayercount]).gameObject.transform.position);
             ht.Add("position", GameObject.Find(playSelectionArray[currentSelectedPLayercount]).gameObject.transform.position);
             iTween.MoveTo(camera.gameObject, ht);
             GetComponentInParent<PlayerSelectionListener>().SetStats(currentSelectedPLayercount);
         }

         // At the first position only "next" stays visible.
         if (currentSelectedPLayercount==0)
         {
             panel2.SetActive(false);
             panel1.SetActive(true);
         }
         else{
             panel2.SetActive(true);
             panel1.SetActive(true);
         }
         
     }

     /// <summary>
     /// Static, so the value is shared by every instance and survives scene loads until Start
     /// resets it.
     /// </summary>
     public static int currentSelectedPLayercount = 0;
}
