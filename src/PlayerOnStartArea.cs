using UnityEngine;

/// <summary>
/// Sits on the start area's trigger and knows whether the player is inside it.
/// </summary>
public class PlayerOnStartArea : MonoBehaviour {

	public static bool OnStartArea;

	void Start () 
	{
		OnStartArea = false;
	}

	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.tag == "Player")
		{
			OnStartArea = true;
		}
	}

	void OnTriggerExit (Collider other)
	{
		if (other.gameObject.tag == "Player")
		{
			OnStartArea = false;
		}
	}
}
