using UnityEngine;

public class wormDetectDamage : MonoBehaviour
{
		public static bool wormDamage;
		public static bool digging;
		public static float timeStunned;
		private bool stunted;
		
		// Use this for initialization
		void Start ()
		{
				stunted = false;
				digging = false;
				wormDamage = true;
				timeStunned = 15;
				// Starts as a trigger without gravity. It becomes solid and falls only while
				// stunned.
				rigidbody.useGravity = false;
				rigidbody.collider.isTrigger = true;
				
		}
	
		// Update is called once per frame
		void Update ()
		{
				// Tint thresholds are 133 and above for white, 66-132 for yellow, and below 66 for
				// red. The tint moves 2% toward the target colour each frame.
				if (WormWater.wormLife >= 133) {
						renderer.material.color = Color.Lerp (renderer.material.color, Color.white, .02f);
				} else if (WormWater.wormLife >= 66) {
						renderer.material.color = Color.Lerp (renderer.material.color, Color.yellow, .02f);
				} else if (WormWater.wormLife < 66) {
						renderer.material.color = Color.Lerp (renderer.material.color, Color.red, .02f);
				}

				// timeStunned counts down across stunned frames. While digging, life is set to 5,
				// which leaves this branch on the next frame. Otherwise the worm falls solid until
				// the timer runs out, then life returns to 200. With life back, the stun and its
				// timer start afresh.
				if (WormWater.wormLife <= 0) {
						stunted = true;
						timeStunned -= Time.deltaTime;
			
						if (digging) {
								WormWater.wormLife = 5;
						} else if (timeStunned > 0) {
								rigidbody.useGravity = true;
								rigidbody.collider.isTrigger = false;
						} else {
								rigidbody.useGravity = false;
								rigidbody.collider.isTrigger = true;
								WormWater.wormLife = 200;
						}
				} else {
						stunted = false;
						timeStunned = 15;
				}
		}
	
		void OnTriggerEnter (Collider other)
		{
				// A hit costs 25 health, clamped at 0. wormDamage then stays false until another
				// script sets it, so later contacts do nothing.
				if (other.gameObject.tag == "Player" && wormDamage &&!stunted) {
						if (Vida.vida - 25 >= 0) {
								Vida.vida -= 25;
						} else {
								Vida.vida = 0;
						}
			
						wormDamage = false;
				}

				// Shot damage is 5, 8 or 20 depending on the tag. Shots are ignored outside the
				// boss area or while stunted.
				if (PlayerMovement.OnBossArea && !stunted) {
						if (other.gameObject.tag == "Bullet") {
								WormWater.wormLife -= 5;
						}
			
						if (other.gameObject.tag == "MGBullet") {
								WormWater.wormLife -= 8;
						}
			
						if (other.gameObject.tag == "Misil") {
								WormWater.wormLife -= 20;
						}
				}

				if (other.gameObject.tag == "ground") {
						// The digging flag is set when the ground trigger is entered and cleared
						// when it is exited.
						digging = true;
				}
		}
		
		void OnTriggerExit (Collider other)
		{
				if (other.gameObject.tag == "ground") {
						digging = false;
				}
		}
		
}
