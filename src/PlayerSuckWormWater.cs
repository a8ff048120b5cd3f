/*
 * When the player stands still inside the worm's trigger and the shared wormLife is at or below
 * zero, water moves from the worm to the player's Agua supply.
 */
using UnityEngine;

public class PlayerSuckWormWater : MonoBehaviour {

		private bool suckWater;
		private float DryVelocity = 20;
		// Use this for initialization
		void Start () {
				suckWater = false;
		}
	
		// Update is called once per frame
		void Update () {
				if (suckWater && WormWater.wormLife <= 0) {
						// The worm loses 20 water per second and the player gains 10; once Agua
						// reaches 100 it is held at 100.
						WormWater.wormWater -= DryVelocity * Time.deltaTime;
			
						if (Agua.agua < 100) {
								Agua.agua += DryVelocity / 2 * Time.deltaTime;
						} else {
								Agua.agua = 100;
						}
				}
		}
	
		void OnTriggerStay(Collider other){
				if (other.gameObject.tag == "Worm") {
						if (!PlayerMovement.Moving) {
								suckWater = true;
						} else {
								suckWater = false;
						}
				}
		}
	
		void OnTriggerExit(Collider other){
				if (other.gameObject.tag == "Worm") {
						suckWater = false;
				}
		}
}
