/*
 * Each time the player enters the trigger, spawns a random fruit from Resources/Fruits at the
 * tree's first child, and reports the challenge complete if a challenge has started.
 */
using UnityEngine;

public class FruitTreeScript : MonoBehaviour {
	private GameObject currFruit;
	private GameObject spawnObject;
	string[] fruits = {"apple", "banana" , "kiwi", "papaya", "pineapple" ,"strawberry", "tomatto" ,"watermelon" };
	// Use this for initialization
	void Start () {
		spawnObject = gameObject.transform.GetChild (0).gameObject;
	}
	
	void OnTriggerEnter(Collider collider){
		
		if (!collider.gameObject.CompareTag ("Player"))
			return;

		// Range(0, 100) yields 0 to 99, and % 8 maps it to an index, so indices 0 to 3 come up 13
		// times in 100 and indices 4 to 7 come up 12 times.
		int randomItemIndex = Random.Range (0, 100) % fruits.Length;
		string fruitName = "Fruits/" + fruits[randomItemIndex];
		// currFruit keeps only the latest spawn; nothing here destroys fruit, so each entry adds
		// one more.
		currFruit = (GameObject)Instantiate (Resources.Load (fruitName), spawnObject.transform.position,Quaternion.identity);
		
		if(Variables.challengeStarted)
		{
			SingletonForScripts<ChallengeManager>.Instance.ChallengeComplete();
		}
	}
}
