using UnityEngine;

public class EatFishhANDLER : MonoBehaviour {
	public GameObject fish;
	public GameObject position;
	// Use this for initialization
	void Start () {
		Debug.Log ("_=dnsjkbhkv"+fish.name);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	public void OnBtnClick(){
			GameObject.FindWithTag ("Player").GetComponent<PlayerController>().playerEat();

			// Each click spawns a new fish at the marker and removes it after ten seconds.
			Destroy (Instantiate (fish, position.transform.position,Quaternion.identity),10f);
		}

}
