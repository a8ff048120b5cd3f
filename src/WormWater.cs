/*
 * Holds the worm's water and life as statics that other scripts read and change. It also spawns
 * boss drones and draws the water bar. Start resets water to 400 and life to 200.
 */
using UnityEngine;

public class WormWater : MonoBehaviour
{
		public static float wormWater;
		public static float wormLife;
		public Texture2D BlueBar;
		public Texture2D RedBar;
		public Texture2D BossIcon;
		public GameObject DronBoss;
		public Transform spawnPoint1;
		public Transform spawnPoint2;
		private bool spawnDron;
		public static int dronMaxnumberFront;
		public static int dronMaxnumberBack;
		private bool SecondDronFix;
		// Use this for initialization
		void Start ()
		{
				dronMaxnumberFront = 0;
				dronMaxnumberBack = 1;
				wormWater = 400;
				wormLife = 200;
				spawnDron = true;
				SecondDronFix = true;
		}
	
		// Update is called once per frame
		void Update ()
		{
				// The first time life reaches zero, the back counter is cleared so a drone can
				// later spawn at spawnPoint2.
				if (wormLife <= 0) {
						if (SecondDronFix) {
								dronMaxnumberBack = 0;
								SecondDronFix = false;
						}
						spawnDron = true;
				}


				// Spawning needs life exactly 200, so it runs again when life is restored after a
				// stun. Each point spawns only while its counter is below 1, so at first only
				// spawnPoint1 spawns a drone.
				if (wormLife == 200 && spawnDron && PlayerMovement.OnBossArea ) {
						if (dronMaxnumberFront < 1) {
								Instantiate (DronBoss, spawnPoint1.transform.position, spawnPoint1.transform.rotation);
								dronMaxnumberFront ++;
						}

						if (dronMaxnumberBack < 1) {
								Instantiate (DronBoss, spawnPoint2.transform.position, spawnPoint2.transform.rotation);
								dronMaxnumberBack ++;
						}

						spawnDron = false;
				}
		}
	
		void OnGUI ()
		{
				float rh = (float)(Screen.width / 1200.00);
				float rv = (float)(Screen.height / 800.00);

				if (PlayerMovement.OnBossArea) {
						GUI.BeginGroup (new Rect (440 * rh, 50 * rv, 400 * rh, 50 * rv));

						GUI.DrawTexture (new Rect (0, 0, 400 * rh, 50 * rv), RedBar, ScaleMode.StretchToFill, true, 0);
			
						if (wormWater > 0) {
								// Blue is clipped to wormWater * rh over a 400 * rh red bar: 400
								// water fills the bar and 200 fills half.
								GUI.BeginGroup (new Rect (0, 0, wormWater * rh, 50 * rv));
								GUI.DrawTexture (new Rect (0, 0, 400 * rh, 50 * rv), BlueBar, ScaleMode.StretchToFill, true, 0);
								GUI.EndGroup ();
						}
			
						GUI.EndGroup ();
			
						GUI.DrawTexture (new Rect (400 * rh, 0, 100 * rh, 100 * rv), BossIcon, ScaleMode.StretchToFill, true, 0);
				}
		}
}
