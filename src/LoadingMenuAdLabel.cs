using UnityEngine;
using UnityEngine.UI;

public class LoadingMenuAdLabel : MonoBehaviour {

	public Text AdText;
	public GameObject labelBG;
	// Use this for initialization
	void Start () {

		// Both checks read the same flag: ads ignored hides the background and empties the text.
		if (UserPrefs.isIgnoreAds==true)
			labelBG.SetActive (false);
		else
			labelBG.SetActive (true);
		
		if (UserPrefs.isIgnoreAds == true)
			AdText.text = "";
		else
			AdText.text = "Any Purchase will remove ads";
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
