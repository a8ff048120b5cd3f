/*
 * Fades out a tail impact: after one second it clears the camera's Rumble flag and lowers the
 * earthquake volume by 0.5 per second. After two seconds it stops the sound and destroys itself.
 */
using UnityEngine;

public class WormTailFxControlAux : MonoBehaviour {
	private float timer;
	private float dieTime;
	private Animator CamAnim;
	private AudioSource EarthquakeSnd;

	// Use this for initialization
	void Start () {
		timer = 1;
		dieTime = 2;
		CamAnim = GameObject.Find ("Main Camera").GetComponent<Animator> ();
		EarthquakeSnd = GameObject.Find ("Earthquake").GetComponent<AudioSource> ();

	}
	
	// Update is called once per frame
	void Update () {
		timer -= Time.deltaTime;
		dieTime -= Time.deltaTime;

		if (timer <= 0) {
			CamAnim.SetBool ("Rumble", false);
			EarthquakeSnd.volume -= Time.deltaTime*.5f;
		}

		if (dieTime <= 0) {
			EarthquakeSnd.Stop();
			Destroy(gameObject);
		}
	}
}
