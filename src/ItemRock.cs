/*
 * A breakable capsule. Once something on layer 8 enters its trigger, the next Update picks one
 * pickup prefab at random, spawns it at the capsule's position, plays a shared smash sound and
 * destroys the capsule. The pick is weighted by the static Vida.vida and Agua.agua values. When
 * both are above 30, each of the four prefabs is equally likely. When either is at or below 30,
 * extra Health or H2O cases are added to the draw.
 */
using UnityEngine;


public class ItemRock : MonoBehaviour 
{
	ParticleEmitter pe;
	public GameObject HealthItem;
	public GameObject H2OItem;
	public GameObject MachineGunItem;
	public GameObject RocketLauncherItem;
	GameObject Item;
	int selectItem;
	/// <summary>
	/// Counts layer-8 trigger entries. Any value above zero makes the next Update spawn an item and
	/// destroy the capsule, so only one item comes out.
	/// </summary>
	int SpawnJustOneDamnItem;
	AudioSource SmashSnd;
	
	// Use this for initialization
	void Start () 
	{
		selectItem=0;
		pe=GetComponentInChildren<ParticleEmitter>();
		SpawnJustOneDamnItem=0;
		// The sound object is looked up by name, so the scene must contain an object called
		// CapsuleCrashSnd.
		SmashSnd=GameObject.Find("CapsuleCrashSnd").GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(SpawnJustOneDamnItem>0)
		{
			if(Vida.vida>30&&Agua.agua>30)
			{
				// The int overload of Random.Range excludes its maximum, so this yields 1 to 4,
				// one case per prefab.
				selectItem=Random.Range(1,5);
				
				switch(selectItem) 
				{
					case 1:
						Item=HealthItem;
						break;
					case 2:
						Item=H2OItem;
						break;
					case 3:
						Item=MachineGunItem;
						break;
					case 4:
						Item=RocketLauncherItem;
						break;
				}
			}
			
			else if(Vida.vida<=30||Agua.agua<=30)
			{
				
				if(Vida.vida<=30&&Agua.agua<=30)
				{
					// Yields 1 to 8. Health and H2O each take three of the eight cases (3/8 each),
					// and each weapon takes 1/8.
					selectItem=Random.Range(1,9);
					switch(selectItem) 
					{
						case 1:
							Item=HealthItem;
							break;
						case 2:
							Item=H2OItem;
							break;
						case 3:
							Item=MachineGunItem;
							break;
						case 4:
							Item=RocketLauncherItem;
							break;
						case 5:
							Item=HealthItem;
							break;
						case 6:
							Item=HealthItem;
							break;
						case 7:
							Item=H2OItem;
							break;
						case 8:
							Item=H2OItem;
							break;
					}
				}
				else if(Vida.vida <=30)
				{
					// Yields 1 to 6. Health takes three cases (1/2) and every other prefab takes
					// 1/6. The low-water branch below does the same for H2O.
					selectItem=Random.Range(1,7);
					switch(selectItem) 
					{
						case 1:
							Item=HealthItem;
							break;
						case 2:
							Item=H2OItem;
							break;
						case 3:
							Item=MachineGunItem;
							break;
						case 4:
							Item=RocketLauncherItem;
							break;
						case 5:
							Item=HealthItem;
							break;
						case 6:
							Item=HealthItem;
							break;
					}
				}
				
				else if(Agua.agua<=30)
				{
					selectItem=Random.Range(1,7);
					switch(selectItem) 
					{
						case 1:
							Item=HealthItem;
							break;
						case 2:
							Item=H2OItem;
							break;
						case 3:
							Item=MachineGunItem;
							break;
						case 4:
							Item=RocketLauncherItem;
							break;
						case 5:
							Item=H2OItem;
							break;
						case 6:
							Item=H2OItem;
							break;	
					}
				}
			}
			
			pe.emit=true;
			// Detaching first keeps the child particle emitter alive and emitting after Destroy
			// removes this object, which would otherwise take its children with it.
			transform.DetachChildren();
			Instantiate(Item, transform.position,Item.transform.rotation);
			SmashSnd.Play();
			Destroy(gameObject);
		}
	}
	
	void OnTriggerEnter(Collider other) 
	{
		if (other.gameObject.layer == 8)
		{
			SpawnJustOneDamnItem++;
		}
	
	}
	
	
	
}
