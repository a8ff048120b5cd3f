/*
 * While the player is in the worm area, sweeps this object along x at 15 units per second within 4
 * units either side of PlayerWTPosition.
 */
using UnityEngine;

public class WormTargetMovement : MonoBehaviour
{
		public Transform PlayerWTPosition;
		private bool moveLeft,moveRight;

		// Update is called once per frame
		void Update ()
		{
				if (PlayerMovement.OnWormArea) {
						// Direction changes only beyond the band edges, so inside the band the
						// last direction holds.
						if (transform.position.x > PlayerWTPosition.position.x + 4) {
								moveRight = false;
								moveLeft = true;
						} else if (transform.position.x <= PlayerWTPosition.position.x - 4) {
								moveRight = true;
								moveLeft = false;
						}
		
						if (moveRight) {
								transform.Translate (15 * Time.deltaTime, 0, 0);
						}
		
						if (moveLeft) {
								transform.Translate (-15 * Time.deltaTime, 0, 0);
						}
				}
		}
}
