using UnityEngine;


//This script just keeps track of the number of critters on the game space
public class EnemyCount : MonoBehaviour
{
	/// <summary>
	/// These are static and outlive the object; Start zeroes them whenever this component starts.
	/// </summary>
	public static int EnemyNumber = 0;
	public static int DeadTitans;
	public static int DeadDrones;

	// This sets the counters to zero
	void Start ()
	{
		EnemyNumber = 0;
		DeadTitans = 0;
		DeadDrones = 0;
	}
}
