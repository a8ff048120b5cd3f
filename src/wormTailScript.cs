/*
 * Drives a worm tail segment from the shared WormWater.wormLife value. It tints the tail by health
 * and makes it fall as a solid body while stunned. It also hurts the player on contact and takes
 * bullet damage in the boss area. Its own digging flag tracks whether it overlaps the ground.
 */
using UnityEngine;
 
public class wormTailScript : MonoBehaviour {

	bool stunted;
	bool digging;

	// Use this for initialization
	void Start () {
		stunted = false;
		digging = false;

		rigidbody.useGravity = false;
		rigidbody.collider.isTrigger = true;
	}
	
	// Update is called once per frame
	void Update () {
		// Each frame the colour moves 2% toward its band colour: white from 133 up, yellow from 66
		// up to 133, and red below 66.
		if(WormWater.wormLife >= 133f){
			renderer.material.color =  Color.Lerp(renderer.material.color, Color.white, 0.02f);
		}else if(WormWater.wormLife >= 66f){
			renderer.material.color =  Color.Lerp(renderer.material.color, Color.yellow, 0.02f);
		}else if(WormWater.wormLife < 66f){
			renderer.material.color =  Color.Lerp(renderer.material.color, Color.red, 0.02f);
		}

		if(WormWater.wormLife <= 0f){
			stunted = true;
			// While wormDetectDamage reports digging, life is reset to 5, so the stun ends on the
			// next frame.
			if(wormDetectDamage.digging){
				WormWater.wormLife = 5f;
			}else if(wormDetectDamage.timeStunned > 0f && !digging){
				rigidbody.useGravity = true;
				rigidbody.collider.isTrigger = false;
			}
		}else{
			stunted = false;
			rigidbody.useGravity = false;
			rigidbody.collider.isTrigger = true;
		}
	}

	void OnTriggerEnter(Collider other){
		if(other.gameObject.tag == "Player" && wormDetectDamage.wormDamage && !stunted){
			// This takes 25 life but never goes below 0, so 10 life becomes 0. Clearing wormDamage
			// allows one hit until the flag is set again.
			if(Vida.vida - 25f >= 0f){
				Vida.vida -= 25f;
			}else{
				Vida.vida = 0f;
			}
			wormDetectDamage.wormDamage = false;
		}

		// Hits count only in the boss area and not while stunned: Bullet takes 5, MGBullet 8 and
		// Misil 20.
		if(PlayerMovement.OnBossArea && !stunted){
			if(other.gameObject.tag == "Bullet"){
				WormWater.wormLife -= 5f;
			}
			if(other.gameObject.tag == "MGBullet"){
				WormWater.wormLife -= 8f;
			}
			if(other.gameObject.tag == "Misil"){
				WormWater.wormLife -= 20f;
			}
		}
	}

	void OnTriggerStay(Collider other){
		if(other.gameObject.tag == "ground"){
			digging = true;
		}
	}

	void OnTriggerExit(Collider other){
		if(other.gameObject.tag == "ground"){
			digging = false;
		}
	}
}
