using UnityEngine;

/*
 *  This script allows us to spawn an item from capsule depending on gun and health when the 
 * capsule hits the floor.
 */
public class ItemCapsule : MonoBehaviour 
{
	private bool fall;									
	private ParticleEmitter pe;							// Particles of capsule

	public float CapsuleVelocity = 1f;					// Velocity of capsule
	public GameObject HealthItem;						// 4 items to spawn
	public GameObject H2OItem;
	public GameObject MachineGunItem;
	public GameObject RocketLauncherItem;
	private GameObject Item;							// Item to spawn

	private int selectItem;								// Randomly selects an item depending on Health and Gun
	/// <summary>
	/// Any value above zero triggers the drop on the next Update. The capsule destroys itself that
	/// same frame, so only one item spawns.
	/// </summary>
	private int SpawnJustOneDamnItem;					// Counter effect of OnCollision to spawn only to items
	private AudioSource FallingSnd;						// Sound the capsule makes when falling
	private AudioSource CrashSnd;						// Sound the capsule makes when hitting the ground
	// Use this for initialization
	void Start () 
	{
		pe = GetComponentInChildren<ParticleEmitter>();
		fall = true;
		SpawnJustOneDamnItem = 0;
		FallingSnd = GameObject.Find ("CapsuleFallingSnd").GetComponent<AudioSource>();
		CrashSnd = GameObject.Find ("CapsuleCrashSnd").GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Fall untill the capsule hits the ground
		if (fall == true)
		{
			if (FallingSnd.isPlaying == false)
			{
				FallingSnd.Play();
			}
			transform.Translate(new Vector3(0, -1, 0) * CapsuleVelocity * Time.deltaTime);
		}
		// If it hits the floor, start the process to spawn an item depending on health and gun offhand
		if (SpawnJustOneDamnItem > 0)
		{
			// With both above 30, each of the four items has a 1 in 4 chance; the int Range
			// excludes 5.
			if (Vida.vida > 30 && Agua.agua > 30)		// If health is more than 30 and water it more than 30
			{
				selectItem = Random.Range(1,5);			// random item to spawn
				
				switch(selectItem)
				{
				case 1:
					Item = HealthItem;
					break;
				case 2:
					Item = H2OItem;
					break;
				case 3:
					Item = MachineGunItem;
					break;
				case 4:
					Item = RocketLauncherItem;
					break;
				}
				
			}
			else if (Vida.vida <= 30 || Agua.agua <= 30) // Else throw a random item wwith maximum chances of getting one you need
			{
				if (Vida.vida <= 30 && Agua.agua <= 30)
				{
					// Both low: 1 to 8 gives health 3/8, water 3/8 and each weapon 1/8.
					selectItem = Random.Range(1,9);
					
					switch(selectItem)
					{
					case 1:
						Item = HealthItem;
						break;
					case 2:
						Item = H2OItem;
						break;
					case 3:
						Item = MachineGunItem;
						break;
					case 4:
						Item = RocketLauncherItem;
						break;
					case 5:
						Item = HealthItem;
						break;
					case 6:
						Item = HealthItem;
						break;
					case 7:
						Item = H2OItem;
						break;
					case 8: 
						Item = H2OItem;
						break;
						
					}
				}
				else if (Vida.vida <= 30)
				{
					// Low health: health comes up 3 times in 6, the other items once each.
					selectItem = Random.Range(1,7);
					
					switch(selectItem)
					{
					case 1:
						Item = HealthItem;
						break;
					case 2:
						Item = H2OItem;
						break;
					case 3:
						Item = MachineGunItem;
						break;
					case 4:
						Item = RocketLauncherItem;
						break;
					case 5:
						Item = HealthItem;
						break;
					case 6:
						Item = HealthItem;
						break;
						
					}
				}
				else if (Agua.agua <= 30)
				{
					// Low water: water comes up 3 times in 6, the other items once each.
					selectItem = Random.Range(1,7);
					
					switch(selectItem)
					{
					case 1:
						Item = HealthItem;
						break;
					case 2:
						Item = H2OItem;
						break;
					case 3:
						Item = MachineGunItem;
						break;
					case 4:
						Item = RocketLauncherItem;
						break;
					case 5:
						Item = H2OItem;
						break;
					case 6:
						Item = H2OItem;
						break;
					}
				}
				
				
			}
			
			fall = false;										// stop falling
			pe.emit = true;										// Toxic cloud on the capsule
			// Detaching first keeps the particle child alive after the capsule is destroyed.
			transform.DetachChildren();							// Detach Particles so that the cancel their mission
			FallingSnd.Stop();									// Stops falling sound.
			CrashSnd.Play();									// Plays down hit sound.
			// Every Random.Range result has a case, so Item is always set by now.
			Instantiate(Item, transform.position, Item.transform.rotation); // Spawn the selected item
			Destroy(this.gameObject);							// Deltes gameobject
		}
		
	}
	
	void OnTriggerEnter(Collider other)							// Waits for it to hit the floor
	{
		// Only layer 8 ends the fall; other triggers are ignored.
		if (other.gameObject.layer == 8)						// Layer must be ground if hits the floor
		{
			SpawnJustOneDamnItem ++;							// This variable marks that Oncollision has hit something and only once can start this routine
		}
	}
}
