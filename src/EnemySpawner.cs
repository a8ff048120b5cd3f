using UnityEngine;
using System.Collections;

/*
 * This script Spawns enemies in terms of the water storage (LittleWater variable)
 */
public class EnemySpawner : MonoBehaviour 
{
	public GameObject EnemyToSpawn;							// Enemy prefab
	public float timeBetweenEnemies = 1.0f;					// The time lag in seconds between written time
	private int maxEnemNumber;								// The maximum number of enemies allowed to spawn.
	private int waterConversion;							// Variable to covert water to max enemies base on LittleWater
	private bool canSpawn;									// Whether it can spawn or not
	private bool SpawnEnemy = true;							// Whether spawns an enemy or not, can be turned off to stop spawning the enemy.

	// Use this for initialization
	void Start () 
	{
		maxEnemNumber = 0;
		// StartCoroutine runs the loop to its first yield at once, while canSpawn is still false
		// and the maximum is 0, so the first pass spawns nothing.
		EnemySpawn(); 	//Start spawning
		canSpawn = true;
	}

	// Update is called once per frame
	void Update ()
	{
		waterConversion = (int)Agua.agua;       //converts water to int

		if (L1_Intro.OnIntro == true)			//if on intro there are no enemys
		{
			maxEnemNumber = 0;
		}
		else if (PlayerOnStartArea.OnStartArea == true)	// To allow to see the enemy on the intro
		{
			maxEnemNumber = 1;
		}
		else	//If not on the intro makes max enemies num
		{
			// Integer division: 57 water allows 5 enemies; under 10 water allows none.
			maxEnemNumber = (waterConversion/10);
		}
	}

	// Starts the routine TimedSpawn()
	void EnemySpawn()
	{
		SpawnEnemy = true;
		StartCoroutine("TimedSpawn");
	}

	//Routine that spawns the enemies
	IEnumerator TimedSpawn()
	{
		// SpawnEnemy is only ever set true, so the loop lasts the spawner's lifetime.
		while(SpawnEnemy) // While spawn the enemy, but spawn the enemy only when his number is less than the maximum enemy number allowed.
		{
			// If enemy number is less that max enemy number allowed, spawn the enemy
			if (EnemyCount.EnemyNumber < maxEnemNumber && canSpawn == true)
            {
				// Counted before Instantiate; Enemigos decrements it when an enemy despawns.
				EnemyCount.EnemyNumber ++;

				Instantiate(EnemyToSpawn, transform.position, transform.rotation);
            }
			// The wait happens every pass, whether or not an enemy spawned.
			yield return new WaitForSeconds (timeBetweenEnemies); // wait for seconds
		}
	}

	//Can spawn depends if it is on ground;
	void OnTriggerEnter(Collider other)
	{
		// While the spawner overlaps ground it can't spawn; leaving the ground re-enables it.
		if (other.gameObject.tag == "ground" )
		{
			canSpawn = false;
		}
	}
	
	void OnTriggerStay(Collider other)
	{
		if (other.gameObject.tag == "ground" )
		{
			canSpawn = false;
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		if (other.gameObject.tag == "ground" )
		{
			canSpawn = true;
		}
	}
}
