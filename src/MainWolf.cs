/*
 * Holds three public hooks; only deliverAttack does anything, playing prey sound 22 on an object
 * named MainCheetah.
 */
using UnityEngine;

public class MainWolf : MonoBehaviour {


	// Use this for initialization
	void Start () {

	}

	public void deliverAttackType2()
	{
	}

	public void playHowl()
	{
	}

	public void deliverAttack()
	{
		if (this.gameObject.name.Equals("MainCheetah")) {
			SingeltonBase<SoundManager>.Instance.PlayPreySound(22);
		}

	}


}
