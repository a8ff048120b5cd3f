using UnityEngine;

/// <summary>
/// Sits on the Player. It starts the player at the saved position and, on the frame a checkpoint
/// sets Save, writes the player's health, water and position back to the save once.
/// </summary>
public class SaveScript : MonoBehaviour {

	public static bool Save;
	private bool saved;		// Save as it was on the last frame

	void Start () 
	{
		transform.position = new Vector3(PlayerPrefs.GetFloat("positionX"), PlayerPrefs.GetFloat("positionY"), transform.position.z);
	}
	
	void Update () 
	{
		if (Save && !saved)
		{
			PlayerPrefs.SetFloat("vida", Vida.vida);
			PlayerPrefs.SetFloat("agua", Agua.agua);
			PlayerPrefs.SetFloat("positionX", transform.position.x);
			PlayerPrefs.SetFloat("positionY", transform.position.y);
		}
		saved = Save;
	}
}
