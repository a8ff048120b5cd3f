using UnityEngine;

/// <summary>
/// Sits on an interior's trigger and knows whether the player is inside it.
/// </summary>
public class PlayerOnInterior : MonoBehaviour {

	public static bool PlayerInside;

	void Start () 
	{
		PlayerInside = false;
	}

	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.tag == "Player")
		{
			PlayerInside = true;
		}
	}

	void OnTriggerExit (Collider other)
	{
		if (other.gameObject.tag == "Player")
		{
			PlayerInside = false;
		}
	}
}
