/*
 * Holds a static level-completed flag that this component's Start resets to false.
 */
using UnityEngine;

public class LevelComplete : MonoBehaviour {

	public static bool LevelCompleted;

	void Start () 
	{
		LevelCompleted = false;
	}

	void Update () 
	{

	}
}
