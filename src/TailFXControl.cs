/*
 * Handles tail ground contact: entering ground spawns Aux at the tail's position and rotation, and
 * leaving ground clears the camera's Rumble parameter and stops the earthquake sound.
 */
using UnityEngine;

public class TailFXControl : MonoBehaviour {
		private float FXTimer;
		private Animator CamAnim;
		private AudioSource EarthquakeSnd;
		public GameObject  Aux;
		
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
				if (other.gameObject.tag == "ground") {
						Instantiate (Aux, transform.position, transform.rotation);
				}
		}
	
		void OnTriggerExit(Collider other){
				if (other.gameObject.tag == "ground") {
						CamAnim.SetBool ("Rumble", false);
						EarthquakeSnd.Stop ();
				}
		}
}
