using UnityEngine;

/// <summary>
/// Counts the critters the player has killed since the level started.
/// </summary>
public class NumberOfKills : MonoBehaviour {

	public static int Kills;

	void Start () 
	{
		Kills = 0;
	}
}
