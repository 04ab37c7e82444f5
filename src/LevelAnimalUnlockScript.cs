/*
 * Fills the unlock popup on Start: an animal unlock shows the unlocked animal's name and clears
 * Variables.animalUnlock; otherwise it hides the congrats image, moves the label up to y 150 and
 * shows the description for Variables.areaID.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelAnimalUnlockScript : MonoBehaviour {

	public GameObject img_Congrats;
	public GameObject lbl_Desc;

	private float upPos = 150f;

	// Use this for initialization
	void Start () {
		if (img_Congrats == null) {
			img_Congrats = gameObject.transform.parent.Find ("sprite_Congrats").gameObject;
		}

		if (Variables.animalUnlock) {
			string unlockAnimalDesc = "You have unlocked ";
			// Index 0 is Fox, 1 Wolf, 2 Bear; any other value, negative included, gives Mate.
			if (Variables.unlockedAnimal == 0)
				unlockAnimalDesc = unlockAnimalDesc + "Fox";
			else if (Variables.unlockedAnimal == 1)
				unlockAnimalDesc = unlockAnimalDesc + "Wolf";
			else if (Variables.unlockedAnimal == 2)
				unlockAnimalDesc = unlockAnimalDesc + "Bear";
			else
				unlockAnimalDesc = unlockAnimalDesc + "Mate";

			lbl_Desc.GetComponent<Text> ().text = unlockAnimalDesc;
			Variables.animalUnlock = false;
		} else {
			img_Congrats.GetComponent<Image> ().enabled = false;
			RectTransform rt_lbl_Desc = lbl_Desc.GetComponent<RectTransform> ();
			rt_lbl_Desc.localPosition = new Vector3 (rt_lbl_Desc.localPosition.x, upPos, rt_lbl_Desc.localPosition.z);
			// areaID must be a valid index into Constants.challengeDesc.
			lbl_Desc.GetComponent<Text> ().text = Constants.challengeDesc [Variables.areaID];
		}	
			
	}

	public void BtnOnClick()
	{
		Destroy (GameObject.FindWithTag ("LevelAnimalUnlock"));
	}
}
