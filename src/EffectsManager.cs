/*
 * Caches the quest panel found by tag, its position and half its rect width when the scene starts.
 * For a panel 400 units wide, the cached half width is 200.
 */
using UnityEngine;

public class EffectsManager : MonoBehaviour {

	public GameObject[] questPanelGlitterEffect;

	private GameObject questPanel;
	private Vector3 tempPos;
	private float val;

	void Start () {
        questPanel = GameObject.FindWithTag("QuestPanel");
        tempPos = GameObject.FindWithTag("QuestPanel").transform.position;
		val = questPanel.GetComponent<RectTransform>().rect.width / 2.0f;
	}
	
	void LateUpdate () {	
    }

	public void instantiateQuestPanelEffect() {	   		 
	}

    void disableQuestPanelEffect() {
    }
}
