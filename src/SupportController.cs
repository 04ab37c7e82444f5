using UnityEngine;
using System;

/// <summary>
/// This class manages the behavior of support animals.
/// </summary>
public class SupportController : MonoBehaviour
{
	private Type1NPCAnimalController Type1Controller;
	private Type2NPCAnimalController Type2Controller;
	private Type3NPCAnimalController Type3Controller;
	private EasyMobileJoystick joyStick;
	private Animator supportAnimalAnim;
	private GameObject player;
	private GameObject supportBody;
	private GameObject[] supportBodies;
	private GameObject targetAnimal;
	private Transform supportTransform;
	private Transform otherSupportTransform;

	private Vector3 moveDirection; 
	private Vector3 tempPos;
	//rotation
	private Quaternion rot;

	//effects
	private GameObject bloodEffect;
	private GameObject waterSplashEffect;
	private ParticleSystem goatDustF, goatDustB;
	
	private float followRange;
	private float attackRange;
	private float leftBehindRange;
	private float retreatFromAttackRange;
	//Support animal collide with player if it is below this distance.
	private float collisionDistance;
	//Support animals collide with each other if they are below this distance.
	private float supportCollisionDistance;
	//Support animal distance from the player when respawning.
	private float spawnBackDistance;
	//Support animal follow player turn speed.
	private float followTurnSpeed;
	//Support animal collision turn speed.
	private float collisionTurnSpeed;
	//Support animal walk speed
	private float walkSpeed;
	//Support animal run speed
	private float runSpeed;
	//Control the speed based on joy stick's input.
	private float speedLimiterY;
	private float speedLimiterX;

	//Track if the support animals hit 3 times.
	private int hitCount;
	//WaterSplash run interval , support animals splash water effect when they walk or run.
	private float waterSplashRunInterval;
	private float waterSplashWalkInterval;
	private float waterSplashTimeStamp;
	//Water Splash effect height
	private float waterSplashHeight;

	private bool isRun;
	private bool isAttack;
	private bool attackMode;
	private bool targetDeathStatus;

	//Checks if supporter animal's and player's colliders are closer than collisionDistance.
	private bool playerCollisionDetection;

	//To check which supporter animal.
	private string supportAnimal1Name;
	private string supportAnimal2Name;

	void Start () 
	{
		//Goat cloud effect to animal's front and back legs.
		goatDustF = transform.FindChild("WhiteSmokeF").gameObject.GetComponent<ParticleSystem>();
		goatDustB = transform.FindChild("WhiteSmokeB").gameObject.GetComponent<ParticleSystem>();
		goatDustF.Stop();
		goatDustB.Stop();

		//Animation
		supportAnimalAnim = GetComponent<Animator>();
				
		supportTransform = transform;

		//Set supporter's name to recognize which supporter animal it is depending on player's character.
		if(UserPrefs.playerID == 0)
		{
			supportAnimal1Name = "SupportPlayerIbex1";
			supportAnimal2Name = "SupportPlayerIbex2";
		}
		else if(UserPrefs.playerID == 1)
		{
			supportAnimal1Name = "SupportPlayerIbex3";
			supportAnimal2Name = "SupportPlayerIbex4";
		}
		else if(UserPrefs.playerID == 2)
		{
			supportAnimal1Name = "SupportPlayerIbex5";
			supportAnimal2Name = "SupportPlayerIbex6";
		}
		else if (UserPrefs.playerID == 3)
		{
			supportAnimal1Name = "SupportPlayerElephant1";
			supportAnimal2Name = "SupportPlayerElephant2";
		}

		//For each supporter animal define its support position(Body of player character object).
		supportBodies = GameObject.FindGameObjectsWithTag("SupportPosition");

		foreach(GameObject item in supportBodies)
		{
			// Names are matched with Contains. If no support position matches, supportBody stays
			// null, and the follow distance check in FixedUpdate needs it.
			if(item.name.Equals("SupportPosition1") && gameObject.name.Contains(supportAnimal1Name))
			{
				supportBody = item;
			}
			if(item.name.Equals("SupportPosition2") && gameObject.name.Contains(supportAnimal2Name))
			{
				supportBody = item;
			}
		}

		//Effects part.
		bloodEffect = Resources.Load("BloodSplat") as GameObject;
		waterSplashEffect = Resources.Load("Effects/WaterSplashEffect") as GameObject;
		waterSplashRunInterval = 0.01f;
		waterSplashWalkInterval = 0.2f;
		waterSplashTimeStamp = Time.time;
		waterSplashHeight = 0.08f;

		//Initial range and speed variables for animal.
		followRange = 0.5f;
		attackRange = 4f;
		leftBehindRange = 25f;
		retreatFromAttackRange =20f;
		collisionDistance = 1f;
		supportCollisionDistance = 0.5f;

		spawnBackDistance = 2f;

		followTurnSpeed = 15f;
		collisionTurnSpeed = 60f;
		walkSpeed = 0.1f;
		runSpeed = 2f;

		//Modify each player's support animal speeds individually.
		if (name.Contains("SupportPlayerWolf"))
		{
			runSpeed = 17f;
			walkSpeed = 7f;
		}
		else if (name.Contains("PlayerSabertooth"))
		{
			runSpeed = 13f;
			walkSpeed = 4.5f;
		}
		else if (name.Contains("PlayerBear"))
		{
			runSpeed = 10f;
			walkSpeed = 4f;
		}
		else if (name.Contains("PlayerElephant"))
		{
			runSpeed = 14f;
			walkSpeed = 6f;
		}
		else
		{
			walkSpeed = 2.1f;
			runSpeed =7.5f;
		}

		//Initialize
		attackMode = false;

		isAttack = false;

		playerCollisionDetection = false;

		hitCount = 0;

	}

	void FixedUpdate () 
	{
		Debug.Log("AttackRange :" + attackRange);
		Debug.Log(supportTransform);
		Debug.Log(targetAnimal);

		if (targetAnimal)
		{
            Debug.Log("Distance :" + Vector3.Distance(supportTransform.position, targetAnimal.transform.position));
		}
		if (joyStick == null)
		{
			// followPlayer reads joyStick.position whatever the control mode, so following needs
			// it assigned.
			joyStick = GameObject.FindGameObjectWithTag("Joystick").GetComponent<EasyMobileJoystick>();
		}
		if (player == null)
		{
			player = GameObject.FindWithTag("Player");
		}

		if (UserPrefs.supportAnimal1 && UserPrefs.supportAnimal2)
		{
			// Only the SupportPlayer1 animal fetches the other supporter. Only it runs the
			// supporter-to-supporter avoidance below.
			if (supportTransform.CompareTag("SupportPlayer1"))
				otherSupportTransform = GameObject.FindWithTag("SupportPlayer2").transform;
		}

		//Attack mode deactivated, not attacking any animal yet.
		if(!attackMode)
		{

			collisionDetection();

			//Respawn behind player when player's distance exceed leftBehindRange.
			if (Vector3.Distance(supportTransform.position, player.transform.position) > leftBehindRange)
			{
				spawnBehindPlayer();
			}

			//Follow player character when player's distance exceed followRange.
			if (Vector3.Distance(supportTransform.position, supportBody.transform.position) > followRange) 
			{
				followPlayer();
			} 
			else
			{
				if(!supportAnimalAnim.GetBool("IsIdle")) idleAnimation();
			}

		}

		//When player attacks to an animal support animal should attack as well.
		else if(targetAnimal != null)
		{
			//if support animal and player's distance is closer than retreatFromAttackRange
			if(Vector3.Distance(player.transform.position,supportTransform.position) < retreatFromAttackRange)
			{
				//Attack to the targetAnimal for different types of animals.
				if(targetAnimal.CompareTag("Type1Animal"))
				{
					//If targetAnimal is still alive (a meat snatcher has no Type1 controller).
					if(Type1Controller != null ? !Type1Controller.getDeathStatus() : !targetAnimal.GetComponent<MeatSnatchAnimalController>().getDeathStatus())
					{
						attackEnemy();
						return;
					}
					//If targetAnimal is dead.
					else
					{
						// Releasing the target here makes the next step return to follow
						// behaviour.
						setAttackMode(false);
						return;
					}
				}
				else if(targetAnimal.CompareTag("Type2Animal"))
				{
					if(!Type2Controller.getDeathStatus())
					{
						attackEnemy();
						return;
					}
					else
					{
						setAttackMode(false);
						return;
					}
				}
				else if(targetAnimal.CompareTag("Type3Animal"))
				{
					if(!Type3Controller.getDeathStatus())
					{
						attackEnemy();
						return;
					}
					else
					{
						setAttackMode(false);
						return;
					}
				}
			}
			//else do not attack anymore.
			else
			{
				setAttackMode(false);
			}
		}
	}


	//Collision detection between support animal and player. 
	//Also between two support animals if they try to collid to each other.
	void collisionDetection()
	{
		if(Vector3.Distance(supportTransform.position,player.transform.position)<collisionDistance)
		{
			if( !playerCollisionDetection) 
			{
				playerCollisionDetection = true;
			}
		}
		else
		{
			if(playerCollisionDetection)
			{
				playerCollisionDetection = false;
			}
		}
		//For two support animal situation.
		if (UserPrefs.supportAnimal1 && UserPrefs.supportAnimal2)
		{
			//Which support animal is it checking.
			if (supportTransform.CompareTag("SupportPlayer1"))
			{
				// Being close to the other supporter also sets the flag; being far from it clears
				// the flag only when the player is far too.
				if (Vector3.Distance(otherSupportTransform.position, supportTransform.position) < supportCollisionDistance)
				{
					if (!playerCollisionDetection)
					{
						playerCollisionDetection = true;
					}
					//Turn back to prevent collision.
					supportTransform.Rotate(0f, Time.deltaTime * collisionTurnSpeed, 0f);
				}
				else if (Vector3.Distance(supportTransform.position, player.transform.position) >= collisionDistance)
				{
					if (playerCollisionDetection)
					{
						playerCollisionDetection = false;
					}
				}
			}
		}
	}

	//followPlayer accordingly player rotation and movement.
	void followPlayer()
	{
		//Determine which way animal should turn
		moveDirection = supportBody.transform.position - supportTransform.position;

		//If there is no collision detection to player turn animal back to following player direction.
		if( playerCollisionDetection == false)
		{
			//Turning animal back to following player angle.
            lookAtPosition(followTurnSpeed);
		}

		//Animation handling section
		if(!supportAnimalAnim.GetBool("IsLocomotion")) locomotionAnimation();

		//Setting speed for the animal after very small movements felt  on the joystick(edge cases)
		setSpeedRelativeToJoystick();

		//Not running
		if(!isRun)
		{	
			//Walk speed calibration accordingly the joy stick input.
			if(supportAnimalAnim.GetFloat("Speed") != 0)
			{
				// The Animator "Speed" float selects the blend: 0 for walk, 1 for run.
				supportAnimalAnim.SetFloat("Speed", 0);
			}
			//Animal follw player character with walkSpeed.
			supportTransform.position += supportTransform.forward * walkSpeed * Time.deltaTime * speedLimiterY;
		}
		// Running
		else
		{
			//Run speed calibration accordingly the joy stick input.
			if(supportAnimalAnim.GetFloat("Speed") != 1)
				supportAnimalAnim.SetFloat("Speed", 1);
			
			//Animal follw player character with runSpeed.
			supportTransform.position += supportTransform.forward * runSpeed * Time.deltaTime * speedLimiterY;
		}
	}

	//Set animal speed relative to joy stick accordingly. 
	void setSpeedRelativeToJoystick()
	{
		//Joystick position to move
		if(Mathf.Abs(joyStick.position.y) >= 0.5f)
		{
			//Player hold down the joystick so pleyer wants animal to run faster.
			if((1-Mathf.Abs(joyStick.position.x)) > 0.6f  )
			{
				//Joystick buttons are really close to edge.
				speedLimiterX = 1f;
			}
			else
			{
				speedLimiterX = 0.8f;
			}	

			// A strong push scales speed by the push itself. For example, y = 0.8 with x = 0.2
			// gives 1 - 0.2 = 0.8 > 0.6, so the limiter is 1 and the result is 0.8. With x = 0.5
			// it gives 0.5 ≤ 0.6, so the limiter is 0.8 and the result is 0.64.
			speedLimiterY = Mathf.Abs(joyStick.position.y)*speedLimiterX;
		}
		//Player doesnt hold down the joystick so animal pretty close to player character.
		else if(Mathf.Abs(joyStick.position.y) <= 0)
		{
			speedLimiterY = 1.0f;
		}
		//Hold the joystick lightly so slow down animal's speed a little bit.
		else if(Mathf.Abs(joyStick.position.y) < 0.5f)
		{
			speedLimiterY = 0.5f;
		}		
	}


	//Spawn support animal back to the player
	void spawnBehindPlayer()
	{
		//Set support animal to player transform and set back by spawnBackDistance.
		supportTransform.parent = player.transform;
		tempPos = new Vector3(supportBody.transform.position.x, supportBody.transform.position.y, supportBody.transform.position.z);
		supportTransform.position = tempPos;
		// The offset is applied in the player's local space while parented, so "back" follows the
		// player's facing and scale. For example, with unit scale the animal lands 2 units behind
		// its support position. Unparenting afterwards keeps that world position.
		supportTransform.localPosition = new Vector3(supportTransform.localPosition.x, supportTransform.localPosition.y, supportTransform.localPosition.z-spawnBackDistance);
		supportTransform.parent = null;
	}
	//Attack to enemy if support animal is close enough.
	void attackEnemy()
	{
		//Chase enemy if support animal is not in range.
		if(Vector3.Distance(supportTransform.position, targetAnimal.transform.position) > attackRange)
		{
			chaseEnemy();
		}
		//Attack enemy.
		else
		{
			supportAttackTarget();
		}
	}

	//Chase enemy until really close support animal distance to enemy.
	void chaseEnemy()
	{
		moveDirection = targetAnimal.transform.position - supportTransform.position;
		
		lookAtPosition(followTurnSpeed);
   		
		if(!supportAnimalAnim.GetBool("IsLocomotion"))
		{
			locomotionAnimation();
			// Speed is only forced to run when entering locomotion from another state.
			supportAnimalAnim.SetFloat("Speed",1);
		}
		// Chasing always uses full run speed and ignores the joystick.
		supportTransform.position += supportTransform.forward * runSpeed * Time.deltaTime;
	}

	//Support animals attack animations.
	void supportAttackTarget()
	{
		// Both Animator attack flags and isAttack must be clear, so one attack plays at a time.
		if(!supportAnimalAnim.GetBool("IsAttack1") && !supportAnimalAnim.GetBool("IsAttack2") && !isAttack)
		{
			
			isAttack = true;
			attackAnimation();

			// The 1.05 s delay clears isAttack and returns to idle. Until then the guard above
			// blocks a new attack animation.
			Invoke("isAttackFalse", 1.05f);
		}
	}

	void OnTriggerStay(Collider other)
	{
		//Support animals water splash effect when they walk or run on the water.
		if(other.gameObject.CompareTag("Water") )
		{
			//On the water running.
			if(isRun && supportAnimalAnim.GetBool("IsLocomotion") && waterSplashTimeStamp + waterSplashRunInterval < Time.time)
			{
				waterSplashTimeStamp = Time.time;
				// The splash is lifted 0.08 units above the animal's pivot.
				Vector3 spawnPos =  new Vector3(supportTransform.position.x,supportTransform.position.y+waterSplashHeight,supportTransform.position.z);
				Instantiate(waterSplashEffect,spawnPos,Quaternion.identity);
			}
			//On the water walking.
			else if(!isRun && supportAnimalAnim.GetBool("IsLocomotion") && waterSplashTimeStamp + waterSplashWalkInterval < Time.time)
			{
				waterSplashTimeStamp = Time.time;
				Vector3 spawnPos =  new Vector3(supportTransform.position.x,supportTransform.position.y+waterSplashHeight,supportTransform.position.z);
				Instantiate(waterSplashEffect,spawnPos,Quaternion.identity);
			}
		}
	}

//Animations Section

	//Support animal stops, set their animation to idle.
	void idleAnimation()
	{
		//Stop cloud effect.
		goatDustF.Stop();
		goatDustB.Stop();
		supportAnimalAnim.SetBool("IsLocomotion", false);
		supportAnimalAnim.SetBool("IsAttack1", false);
		supportAnimalAnim.SetBool("IsAttack2", false);
		supportAnimalAnim.SetBool("IsIdle", true);
	}
	
	//Support animal locomotion. Do not forget to make the attack bools false.
	void locomotionAnimation()
	{
		//Play cloud effect.
		goatDustF.Play();
		goatDustB.Play();
		supportAnimalAnim.SetBool("IsIdle", false);
		supportAnimalAnim.SetBool("IsAttack1", false);
		supportAnimalAnim.SetBool("IsAttack2", false);
		supportAnimalAnim.SetBool("IsLocomotion", true);
	}
	//Determine which attack animation we play randomly.
	void attackAnimation()
	{
		supportAnimalAnim.SetBool("IsLocomotion", false);
		supportAnimalAnim.SetBool("IsIdle", false);
		// An animal whose name matches neither supporter name gets no attack flag, so the attack
		// guard stays on isAttack alone.
		if(supportTransform.name.Contains(supportAnimal1Name))
		{
			if(UnityEngine.Random.Range(0,2)== 0)
			{
				supportAnimalAnim.SetBool("IsAttack2", false);
				supportAnimalAnim.SetBool("IsAttack1", true);
			}
			else
			{
				supportAnimalAnim.SetBool("IsAttack1", false);
				supportAnimalAnim.SetBool("IsAttack2", true);			
			}
		}
		else if(supportTransform.name.Contains(supportAnimal2Name))
		{
			if(UnityEngine.Random.Range(0,2)== 0)
			{
				supportAnimalAnim.SetBool("IsAttack2", false);
				supportAnimalAnim.SetBool("IsAttack1", true);
			}
			else
			{
				supportAnimalAnim.SetBool("IsAttack1", false);
				supportAnimalAnim.SetBool("IsAttack2", true);			
			}
		}

	}

	//Run boolean. If player run support animals run too.
	public void setRun(bool runState)
	{
		if(!runState)
		{
			isRun = false;
		}
		else
		{
			isRun = true;
		}
	}

	//When support animal deliver attack, the animal who got hit will have a bleeding animal.
	public void deliverAttack()
	{
		if(targetAnimal!= null)
		{
			if(Vector3.Distance(supportTransform.position, targetAnimal.transform.position) < attackRange)
			{
				// Every 3 hits the animal who got hit will bleed for couple of secs.
				if(hitCount < 2)
				{
					hitCount++;
				}
				else
				{
					hitCount = 0;
					Instantiate(bloodEffect, targetAnimal.transform.position, Quaternion.identity);
				}

				if(targetAnimal.CompareTag("Type1Animal"))
				{
					if(Type1Controller != null)
					{
						if (supportTransform.name.Contains(supportAnimal1Name))
						{
							// The second argument identifies which supporter dealt the hit: 1 or
							// 2.
							Type1Controller.getHit(1, 1);
						}
						else if (supportTransform.name.Contains(supportAnimal2Name))
						{
							Type1Controller.getHit(1, 2);
						}
					}
					//To get hit meat Snatchers too
					else if(targetAnimal.GetComponent<MeatSnatchAnimalController>() != null)
					{
						if (supportTransform.name.Contains(supportAnimal1Name))
						{
							targetAnimal.GetComponent<MeatSnatchAnimalController>().getHit(1, 1);
						}
						else if (supportTransform.name.Contains(supportAnimal2Name))
						{
							targetAnimal.GetComponent<MeatSnatchAnimalController>().getHit(1, 2);
						}
					}
				}
				if(targetAnimal.CompareTag("Type2Animal"))
				{
					if (supportTransform.name.Contains(supportAnimal1Name))
					{
						Type2Controller.getHit(1, 1);
					}
					else if(supportTransform.name.Contains(supportAnimal2Name))
					{
						Type2Controller.getHit(1, 2);
					}
				}
				if(targetAnimal.CompareTag("Type3Animal"))
				{
					// Type3 targets always receive 0 as the second argument, whichever supporter
					// hits.
					Type3Controller.getHit(1, 0);

				}

			}
		}
	}
	//Set support animal attack mode to true so that they attack to the target animal.
	//Also can set it false to go back to normal mode.
	void setAttackMode(bool attackModeStatus)
	{
		// Turning attack mode off also drops the target, so a stale enemy is never chased again.
		if(attackModeStatus == false)
		{
			attackMode= false;
			targetAnimal = null;
		}
		else
		{
			attackMode= true;
		}
	}

	//External accesibility to set support attack target.
	public void setAttackTarget(GameObject enemy)
	{
		// A null enemy leaves the current target and mode unchanged.
		if(enemy != null)
		{
			targetAnimal = enemy;	
			if(targetAnimal.CompareTag("Type1Animal"))
			{
				Type1Controller = targetAnimal.GetComponent<Type1NPCAnimalController>();
				//Rhino and elephant have a smaller attack range.
				if(targetAnimal.name.Contains("Rhino")||targetAnimal.name.Contains("Elephant"))
				{
					// Rhino and Elephant targets use 4 units, other Type1 targets 4.5, Type2 4 and
					// Type3 3.5. The value persists until the next target is set.
					attackRange = 4f;	
				}
				else
				{
					attackRange = 4.5f;	
				}

			}
			else if(targetAnimal.CompareTag("Type2Animal"))
			{
				Type2Controller = targetAnimal.GetComponent<Type2NPCAnimalController>();
				attackRange = 4f;
			}
			else if(targetAnimal.CompareTag("Type3Animal"))
			{
				Type3Controller = targetAnimal.GetComponent<Type3NPCAnimalController>();
				attackRange = 3.5f;
			}
			setAttackMode(true);
		}
	}

	//Control for attack animation
	void isAttackFalse()
	{
		isAttack = false;
		idleAnimation();
	}

	//In multiple functions used to control the animal lookAt player and rotate according to player.
	private void lookAtPosition(float rotateSpeed)
	{
		rot = Quaternion.LookRotation(moveDirection);
  		// Only the yaw is kept so the animal stays upright even when the target is higher or
  		// lower.
  		rot = Quaternion.Euler(0f, rot.eulerAngles.y, 0f);
   		// The Slerp factor is a fraction of the remaining angle per step. For example, a 0.02 s
   		// step at speed 15 closes 30% of the gap.
   		supportTransform.rotation = Quaternion.Slerp(supportTransform.rotation,rot, Time.deltaTime * rotateSpeed);
	}

}
