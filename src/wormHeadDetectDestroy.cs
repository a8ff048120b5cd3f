using UnityEngine;

public class wormHeadDetectDestroy : MonoBehaviour {

	public static bool wormDie;
	float timeToDie;

	// Use this for initialization
	void Start () {
		wormDie = false;
		timeToDie = 30f;
	}
	
	// Update is called once per frame
	void Update () {
		// The 30-second despawn countdown only runs while the worm is alive and its life is not
		// negative.
		if(!wormDie && WormWater.wormLife >=0f){
			timeToDie -= Time.deltaTime;
		}

		if(timeToDie <= 0f && WormWater.wormLife >=0f){
			wormDie = true;
		}
	}

	void OnTriggerEnter(Collider other){
		if(other.gameObject.tag == "wormDestroy"){
			wormDie = true;
		}
	}
}
