using UnityEngine;

public class SwitchScene : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{				
		// Hands control to the menu manager singleton as soon as this scene starts.
		SingeltonBase<MenuManager>.Instance.StartMenu();		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}
