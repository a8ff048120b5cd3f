using UnityEngine;

/// <summary>
/// The player's health, loaded from the save when the level starts.
/// </summary>
public class Vida : MonoBehaviour {

	public static float vida;

	void Start () 
	{
		vida = PlayerPrefs.GetFloat("vida");
	}
}
