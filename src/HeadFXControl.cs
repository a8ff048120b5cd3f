/*
 * Adds impact effects when the worm head touches ground after its first three seconds: it sets the
 * camera's Rumble parameter, starts the earthquake sound if that sound is silent, and spawns
 * WormSmoke.
 */
using UnityEngine;

public class HeadFXControl : MonoBehaviour {
		private float FXTimer;
		private Animator CamAnim;
		private AudioSource EarthquakeSnd;
		public GameObject WormSmoke;
		
		// Use this for initialization
		void Start () {
				FXTimer = 3;
				CamAnim = GameObject.Find ("Main Camera").GetComponent<Animator> ();
				EarthquakeSnd = GameObject.Find ("Earthquake").GetComponent<AudioSource> ();
		}
	
		// Update is called once per frame
		void Update () {
				FXTimer -= Time.deltaTime;
		}
	
		void OnTriggerEnter(Collider other){
				if (other.gameObject.tag == "ground" && FXTimer <= 0) {
						CamAnim.SetBool ("Rumble", true);
			
						if (!EarthquakeSnd.isPlaying) {
								EarthquakeSnd.volume = .9f;
								EarthquakeSnd.Play ();
						}
			
						// Smoke takes the head's x position but a fixed y of 0 and z of -1.
						Instantiate (WormSmoke, new Vector3 (transform.position.x, 0, -1), WormSmoke.transform.rotation);
				}
		}
}
