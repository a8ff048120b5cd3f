using UnityEngine;

/// <summary>
/// Sits on the Player. It walks the player along X with the horizontal axis and knows whether the
/// player is inside a worm or boss area.
/// </summary>
public class PlayerMovement : MonoBehaviour {

	public static bool OnWormArea;
	public static bool OnBossArea;
	public static bool Moving;

	public float moveSpeed = 5f;

	void Start () 
	{
		// Static, so they are cleared whenever the level starts.
		OnWormArea = false;
		OnBossArea = false;
		Moving = false;
	}
	
	void Update () 
	{
		float movX = Input.GetAxis("Horizontal");
		Moving = movX != 0;
		transform.position += new Vector3(movX, 0, 0) * moveSpeed * Time.deltaTime;
	}

	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.tag == "WormArea")
		{
			OnWormArea = true;
		}

		if (other.gameObject.tag == "BossArea")
		{
			OnBossArea = true;
		}
	}

	void OnTriggerExit (Collider other)
	{
		if (other.gameObject.tag == "WormArea")
		{
			OnWormArea = false;
		}

		if (other.gameObject.tag == "BossArea")
		{
			OnBossArea = false;
		}
	}
}
