/*
 * Spawns a worm beside the player while the player is in the worm area or the boss area. The
 * countdown to a spawn runs only while wormHeadDetectDestroy.wormDie is true. In the last two
 * seconds of the countdown the earthquake sound builds, and in the last second the camera rumbles.
 * Leaving both areas fades the sound out and stops the rumble.
 */
using UnityEngine;

public class wormSpawnerV2 : MonoBehaviour {

	float timeToSpawn;
	public GameObject Worm;
	Transform Target;
	int LorR;
	Animator CamAnim;
	AudioSource EarthquakeSnd;
	public GameObject WormSmoke;

	// Use this for initialization
	void Start () {
		// Random.Range with ints excludes the upper bound, so the delay is 3, 4, 5 or 6 seconds.
		timeToSpawn = Random.Range(3,7);
		// Setting this lets the first countdown start before any worm exists.
		wormHeadDetectDestroy.wormDie = true;
		Target = GameObject.Find("Player").GetComponent<Transform>();
		CamAnim = GameObject.Find("Main Camera").GetComponent<Animator>();
		EarthquakeSnd = GameObject.Find("Earthquake").GetComponent<AudioSource>();
		EarthquakeSnd.volume = 0f;
	}
	
	// Update is called once per frame
	void Update () {
		if(PlayerMovement.OnWormArea || PlayerMovement.OnBossArea){
			if(wormHeadDetectDestroy.wormDie){
				timeToSpawn -= Time.deltaTime;
			}

			if(timeToSpawn <= 2f){
				if(!EarthquakeSnd.isPlaying){
					EarthquakeSnd.Play();
				}
				if(EarthquakeSnd.volume <= 9f){
					EarthquakeSnd.volume += Time.deltaTime*.5f;
				}
			}

			if (timeToSpawn <= 1f) {
				CamAnim.SetBool("Rumble", true);
			}

			if (timeToSpawn <= 0f) {

				// The integer range gives 1 or 2, which picks the left or right side of the
				// player.
				LorR = Random.Range(1,3);
							
				switch(LorR){
				case 1:
					transform.position = new Vector3(Target.position.x-18f, transform.position.y, transform.position.z);
					transform.rotation = Quaternion.Euler(new Vector3(0f,0f,0f));
					break;
				case 2:
					transform.position = new Vector3(Target.position.x+18f, transform.position.y, transform.position.z);
					// A worm spawned 18 units to the right is turned 180 degrees about y.
					transform.rotation = Quaternion.Euler(new Vector3(0f,180f,0f));
					break;
				}

				Instantiate(Worm, transform.position, transform.rotation);
				Instantiate(WormSmoke, new Vector3(transform.position.x,0f,-1f), WormSmoke.transform.rotation);
				timeToSpawn = Random.Range(3,7);
			}
		}

		// Outside both areas the volume drops 0.5 per second, so a volume of 1 reaches 0 in two
		// seconds and playback then stops.
		if(timeToSpawn > 0f && !PlayerMovement.OnWormArea && !PlayerMovement.OnBossArea){
			if(EarthquakeSnd.volume > 0f){
				EarthquakeSnd.volume -= Time.deltaTime*.5f;
			}
			if(EarthquakeSnd.volume <= 0f){
				EarthquakeSnd.Stop();
			}
			CamAnim.SetBool("Rumble", false);
		}
	}
}
