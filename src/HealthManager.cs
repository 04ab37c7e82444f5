/*
 * Applies damage and regeneration to an enemy's health, which is the value of a UI Slider among
 * the enemy's children. It also times enemy death and hides health bars. Start derives per-type
 * health and per-hit decrements from the killable flags in Constants, so it must run before
 * reduceHealth. reduceHealth picks a decrement from the enemy's tag and from whether the player or
 * a family supporter attacked. For Type3 it also uses the first animal name found in the object's
 * name.
 */
using UnityEngine;
using UnityEngine.UI;
public class HealthManager : MonoBehaviour {
	private Slider enemyHealthBar;
	private float healthBarValue;
	private int playerBaseAttack;
	private int supportBaseAttack;
	private int attackBuffAttack;
	private int type1AnimalHealth;
	private int type2AnimalHealth;
	private float ratHealthDecrease;
	private float hareHealthDecrease;
	private float sheepHealthDecrease;
	private int type1AnimalHitCount;
	private int type2AnimalHitCount;
	private int type3AnimalHitCount;

	void Start () {
		// Player hits needed to empty a bar: 5 for Type1, 3 for Type2.
		type1AnimalHitCount = 5;
		type2AnimalHitCount = 3;
		type3AnimalHitCount = 5;
		if (UserPrefs.playerID == 0) {
			playerBaseAttack = Constants.wolfAttack [0] + 3;
		} else if (UserPrefs.playerID == 1) {
			playerBaseAttack = Constants.wolfAttack [1] + 4;
		} else if (UserPrefs.playerID == 2) {
			playerBaseAttack = Constants.wolfAttack [2] + 5;
		}

		supportBaseAttack = 3;
		attackBuffAttack = 0;
		// Non-killable types get far larger health, so each support hit removes only a tiny share
		// of the bar.
		if (Constants.isType1Killable) {
			type1AnimalHealth = 150;
		}
		else{
			type1AnimalHealth = 1550;
		}

		if(Constants.isType2Killable){
			type2AnimalHealth = 100;
		}
		else{
			type2AnimalHealth = 15000;
		}

		// Type3 decrements are fractions of a full bar. At 0.99 one player hit nearly empties it,
		// while 0.51 takes two hits.
		if(Constants.isType3Killable){
			ratHealthDecrease = 0.99f;
			hareHealthDecrease = 0.99f;
			sheepHealthDecrease = 0.51f;
		}
		else{
			ratHealthDecrease = 0.0001f;
			hareHealthDecrease = 0.0005f;
			sheepHealthDecrease = 0.000001f;
		}

	}

	public void reduceHealth(GameObject enemy,int attackFrom,int supportChildID) {
		// Enemies at or below 0.02 take no more damage, and objects without a Slider are ignored.
		if(enemy.GetComponentInChildren<Slider>()!=null && enemy.GetComponentInChildren<Slider>().value>0.02f){
		enemyHealthBar = enemy.GetComponentInChildren<Slider> ();
		if (Variables.isAttackBuff) {
			attackBuffAttack = 10;
		} else {
			attackBuffAttack = 0;
		}

		if (enemy.CompareTag ("Type1Animal")) {

			if (attackFrom == 0) {
					// Player hits remove 1/5 = 0.2 of a Type1 bar, so five hits empty it.
					healthBarValue = 1 / (float)type1AnimalHitCount;
			    } else if (supportChildID == 1) {
					// The inner division is integer division. For example, 150 / (3 + 0) = 50, so
					// each support hit removes 1/50 = 0.02. With health 1550 it is 1550 / 3 = 516,
					// giving about 0.0019.
					healthBarValue = 1f / (type1AnimalHealth / (supportBaseAttack + UserPrefs.Family1Counter));
				} else if (supportChildID == 2) {
					healthBarValue = 1f / (type1AnimalHealth / (supportBaseAttack + UserPrefs.Family2Counter));
				}


		} else if (enemy.CompareTag ("Type2Animal")) {
			
			if (attackFrom == 0) {
				healthBarValue = 1 / (float)type2AnimalHitCount;
			} else if (supportChildID == 1) {
				healthBarValue = 1f / (type2AnimalHealth / (supportBaseAttack + UserPrefs.Family1Counter));
			} else if (supportChildID == 2) {
				healthBarValue = 1f / (type2AnimalHealth / (supportBaseAttack + UserPrefs.Family2Counter));
			}

			
		}
		else if (enemy.CompareTag ("Type3Animal")) {
		
			// Names are tested in order and the first substring match wins. healthBarValue is a
			// field, so if no name matches, the previous hit's amount is applied.
			if (attackFrom == 0) {
				if(enemy.name.Contains("Rat")){

					healthBarValue = ratHealthDecrease;

				}else if(enemy.name.Contains("Hare")){
					
					healthBarValue = hareHealthDecrease;
					
				}else if(enemy.name.Contains("Sheep")){

					healthBarValue = sheepHealthDecrease;
					
				}
				else if(enemy.name.Contains("Buffalo")){

					healthBarValue =sheepHealthDecrease;
					
				}else if(enemy.name.Contains("Lion")){

					healthBarValue = sheepHealthDecrease;
					
				}
				else if(enemy.name.Contains("Wolf")){

					healthBarValue =ratHealthDecrease;
					
				}else if(enemy.name.Contains("Bear")){
					
					healthBarValue = sheepHealthDecrease;
					
				}
				else if(enemy.name.Contains("Zebra")){

					healthBarValue = sheepHealthDecrease;
					
				}else if(enemy.name.Contains("Stag")){
					
					healthBarValue = ratHealthDecrease;
					
				}

			} else {
				// Any attacker other than the player deals half the player's decrement.
				if(enemy.name.Contains("Rat")){
				
					healthBarValue = ratHealthDecrease/2.0f;
					
				}else if(enemy.name.Contains("Hare")){
					
					healthBarValue =hareHealthDecrease/2.0f;
					
				}else if(enemy.name.Contains("Sheep")){
				
					healthBarValue = sheepHealthDecrease/2.0f;
					
				}
				else if(enemy.name.Contains("Buffalo")){

					healthBarValue =sheepHealthDecrease/2.0f;
					
				}else if(enemy.name.Contains("Lion")){
				
					healthBarValue = sheepHealthDecrease/2.0f;
					
				}
				else if(enemy.name.Contains("Wolf")){

					healthBarValue = ratHealthDecrease/2.0f;
					
				}else if(enemy.name.Contains("Bear")){
					
					healthBarValue = sheepHealthDecrease/2.0f;
					
				}
				else if(enemy.name.Contains("Zebra")){
				
					healthBarValue = sheepHealthDecrease/2.0f;
					
				}else if(enemy.name.Contains("Stag")){
			
					
					healthBarValue = ratHealthDecrease/2.0f;
					
				}

			}
		}

			// Slider clamps the value at its minimum, so the bar cannot go below empty.
			enemyHealthBar.value = enemyHealthBar.value - healthBarValue;



		}

	}

	/// <summary>
	/// Expected to be called each frame: scaling by Time.deltaTime makes the rate per second. Mode
	/// 0 refills a full bar in 20 seconds and mode 1 in 200; other modes change nothing.
	/// </summary>
	public void regenerateHealth(GameObject enemy,int regenerateMode){
		
		enemyHealthBar=enemy.GetComponentInChildren<Slider>();
		
		if(regenerateMode==0){
			
			enemyHealthBar.value=enemyHealthBar.value+Time.deltaTime*0.05f;
			
		}
		else if(regenerateMode==1){
			
			enemyHealthBar.value=enemyHealthBar.value+Time.deltaTime*0.005f;
		}
		
	}
	public void killenemy(GameObject enemy) {
		Destroy (enemy, 5.5f);
		// The radar flag resets at 5.0 seconds, half a second before the enemy is destroyed at
		// 5.5.
		base.Invoke ("ResetFlag", 5.0f);	

	}
	void ResetFlag(){
		GameObject.FindWithTag("radar").GetComponent<RadarNew>().setSearchFlag();
	}
	/// <summary>
	/// Only the first direct child named Canvas is searched.
	/// </summary>
	public void hideHealthBar(Transform enemy){
		GameObject childObj = null;
		foreach(Transform child in enemy){
			if(child.name.Equals("Canvas")){
				childObj = child.gameObject;
				break;
			}
		}
		// Setting alpha to 0 hides the bar but leaves its objects active.
		childObj.transform.FindChild("HealthBar").GetComponent<CanvasGroup>().alpha = 0.0f;
	}
}
