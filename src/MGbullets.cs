/*
 * Moves a bullet along its local x axis at MGBulletVelocity units per second for two seconds of
 * game time, then destroys it; trigger contacts can destroy it sooner.
 */
using UnityEngine;

public class MGbullets : MonoBehaviour 
{
	public float MGBulletVelocity = 1.0f;

	private float startTime;
	private bool firstBlood;

	void Start()
	{
		startTime = Time.time;
	}

	void Update () 
	{
		if(Time.time - startTime < 2)
		{
			transform.Translate(new Vector3(1, 0, 0) * MGBulletVelocity * Time.deltaTime);
		}

		else
		{
			Destroy(gameObject);
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag=="Enemy")
		{
			// The first Enemy hit leaves the bullet alive, so it passes through one enemy and is
			// destroyed on the second; the other listed tags destroy it at once.
			if(firstBlood)
			{
				Destroy(gameObject);
			}

			else
			{
				firstBlood = true;
			}
		}

		else if(other.gameObject.tag == "Titan" || other.gameObject.tag == "Worm" ||
		   other.gameObject.tag =="ground" || other.gameObject.tag == "Dron" ||
		   other.gameObject.tag == "FallingRock")
		{
			Destroy(gameObject);
		}
	}
}
