using UnityEngine;

/*
 * This script ignores collision between enemy and particles, for aestetic purposes
 */
public class EnemyNoClip : MonoBehaviour
{
	// This sets up the collison ignore
	void Start()
	{
		// Layer collision ignores are global, so they apply to every object on these layers once
		// set.
		Physics.IgnoreLayerCollision (13,14);
		Physics.IgnoreLayerCollision (14,17);
		Physics.IgnoreLayerCollision (14,18);
		Physics.IgnoreLayerCollision (14,19);
		Physics.IgnoreLayerCollision (14,20);
	}

	void Update()
	{
	}
}
