/*
 * Stages the three ibex models in the menu scene. Start places the one chosen by
 * UserPrefs.playerID at the camera spot, moves the other two to the origin, and turns off
 * PlayerSelectionScript and its light. EnableSlectionScript lines all three up at fixed spots for
 * choosing and turns selection on; DisableSlectionScript turns selection off again.
 */
using UnityEngine;

public class MenuIbexManager : MonoBehaviour
{
    GameObject ibex1, ibex2, ibex3;

    public GameObject playerSelectionLight;

    Vector3 ibex1Pos = new Vector3(327.19f, 111.62f, 768.72f);
    Vector3 ibex2Pos = new Vector3( 328.67f, 111.68f, 771.77f);
    Vector3 ibex3Pos = new Vector3(327.5f, 111.6f, 774.68f);
    Vector3 lowerPos = new Vector3(0f, 0, 0);
    Vector3 camPos = new Vector3(329.53f , 111.78f , 772f);

    void Start()
    {
        gameObject.GetComponent<PlayerSelectionScript>().enabled = false;
        playerSelectionLight.SetActive(false);

        ibex1 = GameObject.Find("Ibex1");
        ibex2 = GameObject.Find("Ibex2");
        ibex3 = GameObject.Find("Ibex3");

        // A playerID other than 0, 1 or 2 leaves all three models where the scene placed them.
        if (UserPrefs.playerID == 0)
        {
            ibex1.transform.position = camPos;
            ibex2.transform.position = lowerPos;
            ibex3.transform.position = lowerPos;
        }
        else if (UserPrefs.playerID == 1)
        {
            ibex1.transform.position = lowerPos;
            ibex2.transform.position = camPos;
            ibex3.transform.position = lowerPos;
        }
        else if (UserPrefs.playerID == 2)
        {
            ibex1.transform.position = lowerPos;
            ibex2.transform.position = lowerPos;
            ibex3.transform.position = camPos;         
        }
    }

    public void EnableSlectionScript()
    {
        ibex1.transform.position = ibex1Pos;
        ibex2.transform.position = ibex2Pos;
        ibex3.transform.position = ibex3Pos;
        gameObject.GetComponent<PlayerSelectionScript>().enabled = true;
        playerSelectionLight.SetActive(true);
    }

    /// <summary>
    /// This does not read playerID: Ibex2 takes the camera spot here, whichever model Start chose.
    /// </summary>
    public void DisableSlectionScript()
    {
        ibex1.transform.position = lowerPos;
        ibex2.transform.position = camPos;
        ibex3.transform.position = lowerPos;
        gameObject.GetComponent<PlayerSelectionScript>().enabled = false;
        playerSelectionLight.SetActive(false);
    }
}
