using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SpawnManager : MonoBehaviour
{
	/// <summary>
	/// This script handles the spawning of enemies in the game.
	/// 
	/// This script should be attached with an object that stays on the map. Animals or
	/// predators that spawns in will drop of from the transform of this gameobject and
	/// will enqueue the spawn pool queue. During spawning, the script checks if there
	/// are spawns in the queue, we save the id of the animal, position and rotation of the
	/// animal. 
	/// 
	/// The queue serves to store the animals or predators that are killed, for a certain 
	/// time depending on the interval variable, that animal or predator will be respawned
	/// in the same exact position.
	/// 
	/// This will ensure that new animals will drop in the map system, if there is
	/// a kill. it is also to avoid the exact problem that when you kill an animal,
	/// their controller will try to respawn them again, crashing into other meshes
	/// and the player himself.
	/// 
	/// </summary>
	
	
	//--ANIMALS --

	public GameObject lion;
	public GameObject bear;
	public GameObject zebra;
	public GameObject buffalo;
	public GameObject fox;
	public GameObject wolf;
	public GameObject deer;
	public GameObject hare;
	public GameObject rhino;
	public GameObject elephant;
	public GameObject stag;
	public GameObject sheep;
	public GameObject goat;
	public GameObject IceAgeMan;
	public GameObject Boar;
	public GameObject Cow;
	public GameObject Skeleton;
	public GameObject Civilian_02_stick;
	public GameObject Cyclon;
	public GameObject sabertooth;
	/// <summary>
	/// Killed animals wait here in save order. Every save schedules exactly one dequeue after the
	/// same delay, so each entry respawns about animalSpawnInterval seconds after its own save.
	/// </summary>
	Queue <PreyBO> animalSpawnPool;
	//respawn intervals
	private float animalSpawnInterval;
	private float animalSpawnTimeStamp;
	
	//-- Power ups --
	public GameObject attackBuffItem;
	public GameObject stealthItem;
	Queue <PowerUpBO> powerUpSpawnPool;
	
	//respawn interval
	private float powerUpSpawnInterval;
	private float powerUpSpawnTimeStamp;
	
	
	private PowerUpBO powerUpTempObject;
	private Transform animalSetup;
	
	// Use this for initialization
	void Start () 
	{
		//create new queue
		animalSpawnPool = new Queue<PreyBO>();
		animalSpawnTimeStamp = Time.time;
		// Seconds between saving a killed animal and respawning it.
		animalSpawnInterval = 30;
		
		powerUpSpawnPool = new Queue<PowerUpBO>();
		powerUpTempObject = new PowerUpBO();
		//initial time stamp and interval
		powerUpSpawnTimeStamp = Time.time;
		powerUpSpawnInterval = 10;
		
		// Needs an object named "AnimalSetup" in the scene when this starts. Find returns null
		// otherwise, and reading .transform throws.
		animalSetup = GameObject.Find("AnimalSetup").transform;
		
	}

	private void animalSpawnCheck()
	{
		//check if pool is empty or not
		if(animalSpawnPool.Count != 0)
		{
			//if not continue to spawn an enemy from pool
			spawnAnimal(animalSpawnPool.Dequeue());
		}
	}

	/// <summary>
	/// This function saves the position, rotation and animal ID
	/// this code is very obvious on what it does :3
	/// </summary>
	public void saveAnimalTransform(PreyBO animal)
	{
		// The fields are copied into a new PreyBO, so later changes to the caller's object do not
		// alter the queued entry.
		PreyBO demAnimals = new PreyBO();
	    
		demAnimals.animalID = animal.animalID;
		demAnimals.animalPosition = animal.animalPosition;
		demAnimals.animalRotation = animal.animalRotation;
		
		animalSpawnPool.Enqueue(demAnimals);
		
		// Invoke looks the method up by its name string, so renaming animalSpawnCheck breaks this
		// silently.
		Invoke("animalSpawnCheck", animalSpawnInterval);
		
	}
	
	private void ResetAnimals ()
	{
		Variables.UpdateAnimals ();
	}

	private void spawnAnimal(PreyBO animal)
	{
		// Needs an active object tagged "radar" that carries a RadarNew component.
		GameObject.FindWithTag("radar").GetComponent<RadarNew>().setSearchFlag();
		
		// ResetAnimals runs one second after the respawn.
		Invoke("ResetAnimals", 1.0f);
		
		// animalID picks both the prefab and its group under AnimalSetup. IDs with empty branches
		// or outside 0 to 28 spawn nothing, but the radar flag and the reset above still run.
		if(animal.animalID == 0)
		{
			GameObject lions;
			lions = (GameObject)Instantiate(lion, animal.animalPosition,animal.animalRotation);
			// If no child with exactly this name exists, FindChild returns null and the clone
			// stays at the scene root.
			lions.transform.parent = animalSetup.FindChild("Lion");
		}
		else if(animal.animalID == 1)
		{
		}
		else if(animal.animalID == 2)
		{
			GameObject bears;
			bears  = (GameObject)Instantiate(bear, animal.animalPosition, animal.animalRotation);
			bears.transform.parent = animalSetup.FindChild("Bear");
		}
		else if(animal.animalID == 3)
		{
			GameObject zebras;
			zebras = (GameObject)Instantiate(zebra, animal.animalPosition, animal.animalRotation);
			zebras.transform.parent = animalSetup.FindChild("Zebra");
		}
		else if(animal.animalID == 4)
		{
			GameObject buffalos;
			buffalos = (GameObject)Instantiate(buffalo, animal.animalPosition, animal.animalRotation);
			buffalos.transform.parent = animalSetup.FindChild("Buffalo");
		}
		else if(animal.animalID == 5)
		{
			//spawn fox
			GameObject foxes;
			foxes = (GameObject)Instantiate(fox, animal.animalPosition, animal.animalRotation);
			foxes.transform.parent = animalSetup.FindChild("Fox");
		}
		else if(animal.animalID == 6)
		{
		}
		else if(animal.animalID == 7)
		{
			//spawn deer
			GameObject deers;
			deers = (GameObject)Instantiate(deer, animal.animalPosition, animal.animalRotation);
			deers.transform.parent = animalSetup.FindChild("Deer");
		}
		else if(animal.animalID == 8)
		{
		}
		else if(animal.animalID == 9)
		{
			//spawn wolf
			GameObject wolfs;
			wolfs = (GameObject)Instantiate(wolf, animal.animalPosition, animal.animalRotation);
			wolfs.transform.parent = animalSetup.FindChild("Wolf");
		}
		else if(animal.animalID == 10)
		{
			// spawn hare
			GameObject hares;
			hares = (GameObject)Instantiate(hare, animal.animalPosition, animal.animalRotation);
			hares.transform.parent = animalSetup.FindChild("Hare");
		}
		else if(animal.animalID == 11)
		{
		}
		else if(animal.animalID == 12)
		{
			//spawn rhino
			GameObject rhinos;
			rhinos = (GameObject)Instantiate(rhino, animal.animalPosition, animal.animalRotation);
			rhinos.transform.parent = animalSetup.FindChild("Rhino");
		}
		else if(animal.animalID == 13)
		{
			//spawn elephant
			GameObject elephants;
			elephants = (GameObject)Instantiate(elephant, animal.animalPosition, animal.animalRotation);
			elephants.transform.parent = animalSetup.FindChild("Elephant");
		}
		else if(animal.animalID == 14)
		{
			//spawn stag
			GameObject stags;
			stags = (GameObject)Instantiate(stag, animal.animalPosition, animal.animalRotation);
			stags.transform.parent = animalSetup.FindChild("Stag");
		}
		else if(animal.animalID == 15)
		{
			//spawn sheep
			GameObject sheeps;
			sheeps = (GameObject)Instantiate(sheep, animal.animalPosition, animal.animalRotation);
			sheeps.transform.parent = animalSetup.FindChild("Sheep");
		}
		else if(animal.animalID == 16)
		{
			//spawn goat
			GameObject goats;
			goats = (GameObject)Instantiate(goat, animal.animalPosition, animal.animalRotation);
			goats.transform.parent = animalSetup.FindChild("Goat");
		}
		else if(animal.animalID == 17)
		{
		}
		else if(animal.animalID == 18)
		{
		}
		else if(animal.animalID == 19)
		{
		}
		else if(animal.animalID == 20)
		{
		}
		else if(animal.animalID == 21)
		{
		}
		else if(animal.animalID == 22)
		{
			//spawn sabertooth
			GameObject sabertooths;
			sabertooths = (GameObject)Instantiate(sabertooth, animal.animalPosition, animal.animalRotation);
			sabertooths.transform.parent = animalSetup.FindChild("Sabertooth");
		
		}
		else if(animal.animalID == 23)
		{
		}
		else if(animal.animalID == 24)
		{
		}
		else if(animal.animalID == 25)
		{
		}
		else if(animal.animalID == 26)
		{
		}
		else if(animal.animalID == 27)
		{
			//spawn boar
			GameObject Boars;
			Boars = (GameObject)Instantiate(Boar, animal.animalPosition, animal.animalRotation);
			Boars.transform.parent = animalSetup.FindChild("Boar");
		}
		else if(animal.animalID == 28)
		{
			//spawn cow
			GameObject Cows;
			Cows = (GameObject)Instantiate(Cow, animal.animalPosition, animal.animalRotation);
			Cows.transform.parent = animalSetup.FindChild("Cow");
		}
		else
		{

		}
	}
	
	public void spawnHareOrRatonClosestBurrow(Transform spawnTransform)
	{
		GameObject []burrows = GameObject.FindGameObjectsWithTag("Burrow");
		// Needs at least one object tagged "Burrow"; with none, burrows[index] throws. The first
		// burrow is tested like the others; it stays the pick only when no other name is found.
		float distance = Mathf.Infinity;
		float _distance;
		int index = 0;
		
		for(int i = 0; i < burrows.Length; i++ )
		{
			_distance = Vector3.Distance(burrows[i].transform.position, spawnTransform.position);
			
			// Keeps the nearest burrow whose name differs from the spawn object's name.
			if(_distance < distance && burrows[i].gameObject.name != spawnTransform.gameObject.name)
			{
				distance = _distance;
				index = i;
			}
			
		}

		GameObject burrow = burrows[index];

		// The integer overload excludes the upper bound, so this yields 0 or 1.
		int respawnRandom = Random.Range(0,2);
		
		if(respawnRandom == 0)
		{
		}
		else if(respawnRandom == 1)
		{
		}
	}
	
	#region ------- Power Ups ---------
	
	private void PowerUpSpawnCheck()
	{
		//check if pool is empty or not
		if(powerUpSpawnPool.Count != 0)
		{
			//if not continue to spawn powerups pool
			spawnPowerUp(powerUpSpawnPool.Dequeue());
		}
	}
	
	/// <summary>
	/// This function saves the position and rotation
	/// this code is very obvious on what it does :3
	/// </summary>
	public void savePowerUpTransform(PowerUpBO power)
	{
		powerUpTempObject = new PowerUpBO();
		powerUpTempObject.powerUpID = power.powerUpID;
		powerUpTempObject.powerUpPosition = power.powerUpPosition;
		powerUpTempObject.powerUpRotation = power.powerUpRotation;
		powerUpSpawnPool.Enqueue(powerUpTempObject);
		
		// Invoked by name string, with a 10 second delay set in Start.
		Invoke("PowerUpSpawnCheck", powerUpSpawnInterval);
	}
	
	/// <summary>
	/// IDs other than 0 and 1 spawn nothing.
	/// </summary>
	private void spawnPowerUp(PowerUpBO power)
	{
		//spawn power up depending on ID
		if(power.powerUpID == 0)
		{
			//attack buff
			Instantiate(attackBuffItem, power.powerUpPosition, power.powerUpRotation);
		}
		else if(power.powerUpID == 1)
		{
			//stealth buff
			Instantiate(stealthItem, power.powerUpPosition, power.powerUpRotation);
		}
	}
	
	#endregion
}
