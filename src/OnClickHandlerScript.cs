/*
 * Forwards a UI click, with its GameObject, to a SubMenusListener instance.
 */
using UnityEngine;

public class OnClickHandlerScript : MonoBehaviour {

	private SubMenusListener sml = new SubMenusListener();

	void Start () {
	
	}
	
	void Update () {
	
	}

	public void OnClick(GameObject obj){
		sml.myOnClick(obj);
	}
}
