using UnityEngine;

public class FallingRock : MonoBehaviour 
{
	private float timeToVanish;							// Time to desintegrate
	private bool vanish;								
	private Transform PlayerNear;						// Player transform
	public bool item;									// True for drop item
	
	//First trigger Player
	void Start()
	{
		// The rock hangs as a trigger until released, so nothing collides with it.
		rigidbody.useGravity = false; 					// Rock doesn't fall
		collider.isTrigger = true; 						// It doesn't hit anything
		
		// The 7 s count only runs after release.
		timeToVanish = 7;								// It will vanish in 7 seconds
		vanish = false;									// It can't desintegrate yet
		PlayerNear = GameObject.Find("Player").GetComponent<Transform>(); // getting player location
	}
	
	void Update()
	{
		if(vanish)							// When the rock hits something...
		{				
			timeToVanish -= Time.deltaTime;				// Add count to time to disappear
		}										
		
		if(timeToVanish <= 0)							// When the time runs out, the rock vanishes
		{
			Destroy(this.gameObject);
		}
	}
	
	void OnTriggerEnter(Collider other)				// When the rock reaches the specified distance, it starts falling
	{
		if (other.gameObject.tag == "Push")			// Delay for item
		{				
			// Signed difference: it releases when the rock is at most 16 units ahead of the
			// player, and also whenever it is behind.
			if (transform.position.x - PlayerNear.position.x <= 16)		// Delay distance
			{
				rigidbody.useGravity = true;						// Rock darts to fall
				// Item rocks stay triggers and fall through other objects.
				if (item == false){
					collider.isTrigger = false;						// It can hit things when it's not an item
				}
				vanish = true;									// It can be desintegrated
			}
		}
	}
}
