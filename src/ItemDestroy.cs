using UnityEngine;

/*
 * This script destroys items when the item collides with the player.
 */
public class ItemDestroy : MonoBehaviour 
{

		void OnTriggerEnter (Collider other)			// Destroy items on collision with player
		{
				// Only contact with the Player tag removes the item.
				if (other.gameObject.tag == "Player")
						{
								Destroy(this.gameObject);
						}
		}
}
