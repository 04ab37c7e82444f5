using UnityEngine;

public class AnimationBottom : MonoBehaviour
{
	
	// Use this for initialization
	void Start ()
	{		
		
		// Both branches play the same one-second slide from y = 100 to the object's placed
		// position.
		if(SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.LEVELSELECTIONMENU)
		{
			iTween.MoveFrom(this.gameObject, iTween.Hash( "y", 100f, "time", 1f));		
		}
		else
		{			
			iTween.MoveFrom(this.gameObject, iTween.Hash( "y", 100f, "time", 1f));			
		}
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}
