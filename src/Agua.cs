using UnityEngine;

/// <summary>
/// The player's water, loaded from the save when the level starts.
/// </summary>
public class Agua : MonoBehaviour {

	public static float agua;

	void Start () 
	{
		agua = PlayerPrefs.GetFloat("agua");
	}
}
