/*
 * Shows a pending popup two seconds after a request: a caller sets Menu_Num, then calls
 * instantiateUnlockMenu, and the delayed instantiateMenu loads the matching prefab from Resources
 * and resets Menu_Num to -1.
 */
using UnityEngine;
using UnityEngine.UI;

public class InstantiatePendingMenu : MonoBehaviour {

	private bool unlock_menu = false;
	private int menu_Num = -1;

	public bool Unlock_menu {
		get {
			return unlock_menu;
		}
		set {
			unlock_menu = value;
		}
	}

	public int Menu_Num {
		get {
			return menu_Num;
		}
		set {
			menu_Num = value;
		}
	}

	// Use this for initialization
	void Start () {
		unlock_menu = false;
		menu_Num = -1;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void instantiateUnlockMenu()
	{
		unlock_menu = false;

		// Invoke finds the method by this string, so instantiateMenu must keep that exact name.
		Invoke ("instantiateMenu", 2);
	}

	void instantiateMenu()
	{
		// Values 0 and 1 reuse the unlock prefab and overwrite its label; 2 leaves the label to
		// the prefab's own script; 4 destroys its popup after five seconds; -1 shows nothing.
		if (menu_Num == 0) {
			GameObject lev_uGUI = (GameObject)Instantiate (Resources.Load ("uGUIMenus/LevelAnimalUnlock"));
			GameObject.FindWithTag ("lbl_LevelAnimalUnlock").GetComponent<Text>().text = "Attack Power activated.\n Attack damage enhanced.";
		} else if (menu_Num == 1) {
			GameObject lev_uGUI = (GameObject)Instantiate (Resources.Load ("uGUIMenus/LevelAnimalUnlock"));
			GameObject.FindWithTag ("lbl_LevelAnimalUnlock").GetComponent<Text>().text = "Stealth Power +1.\n Use stealth to silently kill preys.";
		} else if (menu_Num == 2) {
			GameObject lev_uGUI = (GameObject)Instantiate (Resources.Load ("uGUIMenus/LevelAnimalUnlock"));
		} else if (menu_Num == 3) {
			GameObject lev_uGUI = (GameObject)Instantiate (Resources.Load ("uGUIMenus/LevelComplete"));
		} else if (menu_Num == 4) {
			GameObject lev_uGUI = (GameObject)Instantiate (Resources.Load ("uGUIMenus/CongratulationsMenu"));
			Destroy (lev_uGUI, 5);
		}

		menu_Num = -1;
	}
}
