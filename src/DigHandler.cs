/*
 * Runs the dig button. Pressing sets a static dig flag, starts the player's dig and the dig sound,
 * and spawns a splash 0.2 units above each object tagged WaterPlaneMesh. Releasing clears the
 * flag, stops the player's dig and destroys those splashes. BurrowsHandler reads the flag through
 * getDigStatus.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DigHandler : MonoBehaviour
{
	private static bool isPlayerDig;
	GameObject watereffect;
	GameObject[] pool;
	GameObject[] water_splash_effects;
	
	void Awake(){
		isPlayerDig = false;
		
		watereffect = (GameObject)Resources.Load ("Effects/WaterSurfaceSplash");
		// The water planes are found once in Awake, and the splash array is sized to match, with
		// one slot per plane; planes that appear later get no splash.
		pool = GameObject.FindGameObjectsWithTag ("WaterPlaneMesh");
		water_splash_effects = new GameObject[pool.Length];
	}


	public void OnDigDown ()
	{
		isPlayerDig = true;
		GameObject.FindWithTag ("Player").GetComponent<PlayerController> ().playerDig ();


        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.DIGSOUND);

		for (int i=0; i<pool.Length; i++) {
			Vector3 position = new Vector3 (pool [i].transform.position.x, pool [i].transform.position.y + 0.2f, pool [i].transform.position.z);
			water_splash_effects [i] = (GameObject)Instantiate (watereffect, position, watereffect.transform.rotation);
		}

	}

	public void OnDigUp ()
	{
		// Release acts only after a press, so a lone up event destroys nothing.
		if (isPlayerDig) {
			GameObject.FindWithTag ("Player").GetComponent<PlayerController> ().setDigStatus (false);
			isPlayerDig = false;

			for (int i=0; i<pool.Length; i++) {
				Destroy (water_splash_effects [i]);
			}
		}
	}

	public bool getDigStatus ()
	{
		return isPlayerDig;
	}

	public void setDigStatus (bool digStatus)
	{
		isPlayerDig = digStatus;
	}
}
