using UnityEngine;
using System.Collections;
using System;
/// <summary>
/// Scripts for submit selection and updated the prefence file 
/// </summary>
public class PlayerSelectionScript : MonoBehaviour
{
    #region Fields

    public GameObject playerSelectionLight;

    /// <summary>
    /// Array of players (wolves) in the 3D menu
    /// </summary>
    private GameObject[] Players;

    /// <summary>
    /// Array of highlighted circles at each player (wolf) in the 3D menu
    /// </summary>
    private GameObject[] highlightCircles;

    /// <summary>
    /// Index of player (wolf) that is currently selected
    /// </summary>
    private int currPlayer;

    /// <summary>
    /// Index of player (wolf) that was previously selected
    /// </summary>
    private int prevPlayer;

    /// <summary>
    /// Reference to the currently selected player (wolf) game object
    /// </summary>
    private GameObject playerObject;

    /// <summary>
    /// Hashtable containing all the parameters for selecting and unselecting players (wolves)
    /// </summary>
    private Hashtable iTweenArgs;

    #endregion

    private CanvasGroup unlockCG;
    private CanvasGroup lockCG;
    public bool backToMainMenu;

    /// <summary>
    /// Reference to the voltex effect game object for wolf selection
    /// </summary>
    private GameObject smokeEffect;

    public static PlayerSelectionScript instance;


    /// <summary>
    /// Awaken this instance.
    /// </summary>
    private void Awake()
    {
        // Only the first instance becomes the shared one; later copies still run but are not
        // reachable through it.
        if (instance == null)
        {
            instance = this;
        }
        // Sized for exactly three animals; every loop and lookup below assumes indices 0 to 2.
        Players = new GameObject[3];
        highlightCircles = new GameObject[3];
    }

    /// <summary>
    /// Start the PlayerSelectionScript instance.
    /// </summary>
    void Start()
    {
        backToMainMenu = false;
        smokeEffect = (GameObject)Resources.Load("Effects/WolfSelectionSmokeEffect");
        // These objects must exist by the time Start runs, otherwise the child lookups below
        // throw.
        Players[0] = GameObject.Find("Ibex1");
        Players[1] = GameObject.Find("Ibex2");
        Players[2] = GameObject.Find("Ibex3");
        highlightCircles[0] = Players[0].transform.FindChild("HighlightCircle").gameObject;
        highlightCircles[1] = Players[1].transform.FindChild("HighlightCircle").gameObject;
        highlightCircles[2] = Players[2].transform.FindChild("HighlightCircle").gameObject;
        // Every circle is switched on here and Init then turns off all but the saved choice.
        highlightCircles[0].gameObject.GetComponent<MeshRenderer>().enabled = true;
        highlightCircles[1].gameObject.GetComponent<MeshRenderer>().enabled = true;
        highlightCircles[2].gameObject.GetComponent<MeshRenderer>().enabled = true;


        Init();
    }
    #region Private Methods

    /// <summary>
    ///Implementation for user to Initializer.
    /// </summary>
    public void Init()
    {

        // The saved id must be 0, 1 or 2 or the array lookups below go out of range.
        currPlayer = UserPrefs.playerID;
        prevPlayer = 0;
        for (int i = 0; i < 3; i++)
        {
            if (i.Equals(currPlayer))
            {
                highlightCircles[i].gameObject.GetComponent<MeshRenderer>().enabled = true;
            }
            else
            {
                highlightCircles[i].gameObject.GetComponent<MeshRenderer>().enabled = false;
                highlightCircles[i].gameObject.GetComponent<MeshRenderer>().enabled = false;
            }
        }
        // The light is kept at a fixed height of 129 and only follows the chosen animal on x and
        // z.
        playerSelectionLight.transform.position = new Vector3(Players[currPlayer].transform.position.x, 129.0f, Players[currPlayer].transform.position.z);
    }
    /// <summary>
    /// This function is called every frame, if the MonoBehaviour is enabled.
    /// </summary>
    void Update()
    {

        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit))
            {
                GameObject obj = hit.collider.gameObject;
                // Clicking the animal that is already selected does nothing; matching is by name,
                // so the three names must be unique.
                if (obj.CompareTag("MenuIbex") && !obj.name.Equals(Players[currPlayer].name))
                {
                    if (GameObject.Find("SelectionBuyWarning") != null)
                    {
                        GameObject.Find("SelectionBuyWarning").GetComponent<CanvasGroup>().alpha = 0;
                    }

                    playerObject = obj;

                    prevPlayer = currPlayer;

                    // Check which wolf was selected then update the player id
                    switch (playerObject.name)
                    {
                        case "Ibex1":
                            currPlayer = 0;
                            break;
                        case "Ibex2":
                            currPlayer = 1;
                            break;
                        case "Ibex3":
                            currPlayer = 2;
                            break;
                        // Any other name keeps the current index, but the code below still saves
                        // it and refreshes the highlight.
                        default:
                            break;
                    }
                    // The choice is saved before the unlock check, so a locked animal is
                    // remembered too.
                    UserPrefs.playerID = currPlayer;
                    UserPrefs.Save();

                    if (UserPrefs.vehicleUnlockArray[UserPrefs.playerID])
                    {
                        // making the popp up not show on all screen if the wolf is already purchaed first thing on main screen
                        GameObject.Find("SelectionBuyWarning").GetComponent<CanvasGroup>().alpha = 0;
                    }

                    for (int i = 0; i < 3; i++)
                    {
                        if (i.Equals(currPlayer))
                        {
                            highlightCircles[i].gameObject.GetComponent<MeshRenderer>().enabled = true;
                        }
                        else
                        {
                            highlightCircles[i].gameObject.GetComponent<MeshRenderer>().enabled = false;
                            highlightCircles[i].gameObject.GetComponent<MeshRenderer>().enabled = false;
                        }
                    }

                    playerSelectionLight.transform.position = new Vector3(Players[currPlayer].transform.position.x, 129.0f, Players[currPlayer].transform.position.z);

                    // Stats are only refreshed when a menu with this tag is present in the scene.
                    GameObject selectionMenu = GameObject.FindWithTag("PlayerSelectionMenu");
                    if (selectionMenu != null)
                    {
                        selectionMenu.GetComponent<PlayerSelectionListener>().SetStats(currPlayer);
                    }
                }
            }
        }
    }
    #endregion
}
