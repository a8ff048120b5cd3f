/*
 * Shows a three-line dialogue with one portrait the first time the player enters this trigger.
 * OnTriggerEnter freezes time and sets Pause, Update and the EasyButton handler advance or skip
 * through the shared messages counter, and OnGUI draws the current line. Input and prompts wait
 * one real second after the trigger. The dialogue ends when the counter passes the last line or
 * when jump is pressed.
 */
using UnityEngine;

public class FirtsWormInstructions : MonoBehaviour
{
		public GUISkin WormSkin;
		bool Pause;
		bool OneTime;
		/// <summary>
		/// 1-based line index; 4 means the player has advanced past the last of three lines.
		/// </summary>
		private int  messages;
		private GUIStyle FacedBoxStyle;
		public Texture2D AbeFace;
		float startTime;
		bool showIns;
		// Use this for initialization
		void Start ()
		{
				startTime = 0;
				showIns = false;
				OneTime = true;
				messages = 1;
				Pause = false;
		}
	
		// Update is called once per frame
		void Update ()
		{
				// Checked before input, so the frame after the third line is advanced restores
				// time scale 1 and resets the counter.
				if (messages >= 4) {
						Time.timeScale = 1;
						Pause = false;
						messages = 1;
				}
		
				if (Pause) {
						// Uses real time since scaled time is frozen; with a trigger at 10.0 s,
						// input opens at 11.0 s.
						if (Time.realtimeSinceStartup >= startTime + 1) {
								showIns = true;
						}
			
						if (Input.GetButtonDown ("Fire1") && showIns) {
								messages ++;
						}
			
						if (Input.GetButtonDown ("Jump") && showIns) {
								//salto el resto del tutorial
								Time.timeScale = 1;
								Pause = false;
								messages = 1;
						}
				}
		}
	
		//activo el tutorial
		void OnTriggerEnter (Collider other)
		{
				if (other.gameObject.tag == "Player" && OneTime) {
						startTime = Time.realtimeSinceStartup;
						// Zero time scale pauses gameplay, while Update and OnGUI keep running for
						// the dialogue.
						Time.timeScale = 0;
						Pause = true;
						OneTime = false;
				}
		}
	
		void OnEnable(){
				// Touch buttons share the keyboard's rules; the handler is removed on both disable
				// and destroy.
				EasyButton.On_ButtonDown += this.On_ButtonDown;
		}
		void OnDisable(){
				EasyButton.On_ButtonDown -= this.On_ButtonDown;
		}
		void OnDestroy(){
				EasyButton.On_ButtonDown -= this.On_ButtonDown;
		}
	
		void On_ButtonDown(string buttonName){
				if (buttonName == "FireButton" && Pause && showIns) {
						messages ++; //paso de mensaje
				}
		
				if (buttonName == "JumpButton" && Pause && showIns) {
						//salto el resto del tutorial
						Time.timeScale = 1;
						Pause = false;
						messages = 1;
				}
		}
	
		void OnGUI ()
		{
				// Scales from a 1200x800 layout; at 800x600, rh is about 0.67 and rv = 0.75, so
				// the font is (int)(25 * 0.75) = 18.
				float rh = (float)(Screen.width / 1200.00);
				float rv = (float)(Screen.height / 800.00);
				GUI.skin = WormSkin;
				// The style comes from the skin, so changing its font and padding alters the skin
				// for other users too.
				FacedBoxStyle = GUI.skin.GetStyle ("FacedBox");
				int FS = (int)(25 * rv);
				int PL = (int)(180 * rv);
				int PR = (int)(20 * rv);
				FacedBoxStyle.fontSize = FS;
				WormSkin.box.fontSize = FS;
				FacedBoxStyle.padding.left = PL;
				FacedBoxStyle.padding.right = PR;
		
				if (Pause) {
						// Every line uses AbeFace; counter values outside 1 to 3 draw no line.
						switch (messages) {
						case 1:
				
								GUI.Box (new Rect (Screen.width / 2 - 400 * rh, 250 * rv, 800 * rh, 170 * rv), message1, "FacedBox");
								GUI.DrawTexture (new Rect (Screen.width / 2 - 375 * rh, 270 * rv, 128 * rh, 128 * rv), AbeFace);
								break;
						case 2:
								GUI.Box (new Rect (Screen.width / 2 - 400 * rh, 250 * rv, 800 * rh, 170 * rv), message2, "FacedBox");
								GUI.DrawTexture (new Rect (Screen.width / 2 - 375 * rh, 270 * rv, 128 * rh, 128 * rv), AbeFace);
								break;
						case 3:
								GUI.Box (new Rect (Screen.width / 2 - 400 * rh, 250 * rv, 800 * rh, 170 * rv), message3, "FacedBox");
								GUI.DrawTexture (new Rect (Screen.width / 2 - 375 * rh, 270 * rv, 128 * rh, 128 * rv), AbeFace);
								break;
						}
			
						if (showIns) {
								GUI.Box (new Rect (Screen.width / 2 - 150 * rh, 420 * rv, 300 * rh, 80 * rv), "Press FIRE to continue");
								GUI.Box (new Rect (Screen.width / 2 - 150 * rh, 500 * rv, 300 * rh, 80 * rv), "Press JUMP to skip");
						}
				
				}
		}
	
		private string message1 = "Our radars have spotted something big moving under your feet. It's moving fast and getting closer.";
		private string message2 = "We don't know what it is, but we guess your best chance is to run from it as fast as you can.";
		private string message3 =
			"There's a rock formation right in front of your position, I bet that thing won't be able to follow you through that.";
}
