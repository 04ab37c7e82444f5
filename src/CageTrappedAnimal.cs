/*
 * Holds a caged animal in place until setAnimalFree is called. From then on, Update moves it
 * forward every frame while its animator plays locomotion.
 */
using UnityEngine;

public class CageTrappedAnimal : MonoBehaviour {

	private Animator animalAnim;
	private Transform animalTransform;
	private float translateFactor;
	private bool runFlag;
	
	void Awake () {
		animalAnim = GetComponent<Animator>();
		animalTransform = transform;
		translateFactor = 3;
		runFlag = false;
	}
	
	void Update () {
		// The movement scales with frame time, so at translateFactor 3 the animal covers 3 units
		// per second along its own forward axis.
		if(runFlag)
			animalTransform.position += animalTransform.forward * Time.deltaTime * translateFactor;
	}

#region Animation Method. Dont call
	void idleAnimation () {
		animalAnim.SetBool("IsLocomotion", false);
		animalAnim.SetBool("IsIdle", true);
	}
	
	void locomotionAnimation () {
		animalAnim.SetBool("IsIdle", false);
		animalAnim.SetBool("IsLocomotion", true);
	}
#endregion
	
	public void setAnimalFree () {
		runFlag = true;
		locomotionAnimation ();
		animalAnim.SetFloat ("Speed", 1f);
	}
}
