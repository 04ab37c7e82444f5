/*
 * Shows the eat panel when an object tagged Player enters this trigger, and hides it when that
 * object leaves. Start must first find the objects tagged EatButtonPanel and EatProgressBar.
 */
using UnityEngine;
using UnityEngine.UI;

public class GrassEatScript : MonoBehaviour {
	Image eatProgressBar;
	CanvasGroup eatButtonPanel;
	// Use this for initialization
	void Start () 
	{
		eatButtonPanel = GameObject.FindWithTag("EatButtonPanel").GetComponent<CanvasGroup>();
		eatProgressBar = GameObject.FindWithTag("EatProgressBar").GetComponent<Image>();
	}

	void OnTriggerEnter(Collider other)
	{
		//activate grass panel progress
		if(other.CompareTag("Player") && Variables.grassEatInProgress == false)
		{
			// The shared flag stops a second entry from reopening the panel while it is already
			// open.
			Variables.grassEatInProgress = true;
			eatButtonPanel.interactable = true;
			eatButtonPanel.blocksRaycasts = true;
			eatButtonPanel.alpha = 1.0f;
			// Refills the bar to full each time the panel opens.
			eatProgressBar.fillAmount = 1.0f;
		}
	}

	void OnTriggerExit(Collider other)
	{
		if(other.CompareTag("Player"))
		{
			Variables.grassEatInProgress = false;
			eatButtonPanel.interactable = false;
			eatButtonPanel.blocksRaycasts = false;
			eatButtonPanel.alpha = 0.0f;
		}
	}}
