using UnityEngine;

/// <summary>
/// On the Manager object: the unlockable animals wait in the world inactive and are switched on
/// once unlocked (at start for those unlocked before).
/// </summary>
public class AnimalUnlockManger : MonoBehaviour {

	public GameObject stag;
	public GameObject lion;
	public GameObject rhino;

	void Start () {
		if(UserPrefs.isStagUnlocked)
			ActivateStag();
		if(UserPrefs.isLionUnlocked)
			ActivateLion();
		if(UserPrefs.isRhinoUnlocked)
			ActivateRhino();
	}

	public void ActivateStag(){
		Activate(stag);
	}

	public void ActivateLion(){
		Activate(lion);
	}

	public void ActivateRhino(){
		Activate(rhino);
	}

	void Activate(GameObject animal){
		animal.SetActive(true);
		Variables.UpdateAnimals();
	}
}
