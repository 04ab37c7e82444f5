using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class FeedButtonTrigger : MonoBehaviour
{
	private CanvasGroup feedButtonPanel;
	// Use this for initialization
	void Start ()
	{
		hidePanel ();
	}
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	public void hidePanel ()
	{ 
	}
	
	void OnTriggerEnter (Collider other)
	{
		if (other.tag.Equals ("Player")) {
		}
	}
	
	/// <summary>
	/// Any collider leaving the trigger calls hidePanel, not only the player.
	/// </summary>
	void OnTriggerExit (Collider collisionInfo)
	{
		hidePanel ();
	}
}
