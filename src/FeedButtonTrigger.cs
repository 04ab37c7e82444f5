/*
 * Shows the shared feed button panel while the player is inside this object's trigger and hides it
 * on exit. Start hides it first, so the panel begins invisible. FeedButtonController also calls
 * hidePanel and disables this component after feeding.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class FeedButtonTrigger : MonoBehaviour
{
	private CanvasGroup feedButtonPanel;
	// Use this for initialization
	void Start ()
	{
		feedButtonPanel = GameObject.FindWithTag ("FeedButtonPanel").GetComponent<CanvasGroup> ();
		hidePanel ();
	}
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	public void hidePanel ()
	{ 
		feedButtonPanel.alpha = 0;
		feedButtonPanel.interactable = false;
		feedButtonPanel.blocksRaycasts = false;
	}
	
	void OnTriggerEnter (Collider other)
	{
		if (other.tag.Equals ("Player")) {
			feedButtonPanel.alpha = 1;
			feedButtonPanel.interactable = true;
			feedButtonPanel.blocksRaycasts = true;
		}
	}
	
	void OnTriggerExit (Collider collisionInfo)
	{
		// Any collider that leaves, not only the player, hides the panel.
		hidePanel ();
	}
}
