using UnityEngine;

public class ExplosionPush : MonoBehaviour {
	
	// Use this for initialization
	void Start () 
	{
		Vector3 explosionPos = transform.position;			// Get position of explosion
		// Runs once on spawn. Bodies inside 20 units are candidates, each filtered by tag.
		Collider[] colliders = Physics.OverlapSphere(explosionPos, 20f);	// sphere of 20f radius arround explosion

		foreach (Collider col in colliders)
		{
			if (col.rigidbody)						// if critter has rigidbody
			{
				if (col.gameObject.tag == "Enemy")				// Enemies get pushed far away from explosion
				{	
					// Force fades with distance to zero at 20 units; the upwards modifier of 1
					// also lifts the body.
					col.rigidbody.AddExplosionForce (800f, explosionPos, 20f, 1f);
				}
				
				if (col.gameObject.tag == "Player")				// Player gets pushed by the explosion
				{	
					// The player gets a smaller push and only within 5 units.
					col.rigidbody.AddExplosionForce (60f, explosionPos, 5f, 1f);
				}	
			}
		}

	}
}
