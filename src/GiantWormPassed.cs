/*
 * Shows a four-line exchange the first time the player enters this trigger, with portraits
 * alternating between the two faces. Entering freezes time and sets Pause. Update and the
 * EasyButton handler then step the shared messages counter on fire or end the dialogue on jump.
 * OnGUI draws the current line and, after one real second, the continue and skip prompts. Passing
 * the fourth line restores normal time.
 */
using UnityEngine;

public class GiantWormPassed : MonoBehaviour
{
		public GUISkin WormPassedSkin;
		bool Pause;
		bool OneTime;
		/// <summary>
		/// 1-based line index; 5 means the player has advanced past the fourth and last line.
		/// </summary>
		private int  messages;
		private GUIStyle FacedBoxStyle;
		public Texture2D AbeFace;
		public Texture2D JacobFace;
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
				// Runs before this frame's input, so the counter reaching 5 ends the pause on the
				// next frame and rewinds to 1.
				if (messages >= 5) {
						Time.timeScale = 1;
						Pause = false;
						messages = 1;
				}
		
				if (Pause) {
						// Real time keeps advancing at timeScale 0; prompts and input start one
						// second after the trigger.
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
						// Freezes scaled time; OneTime keeps later entries from pausing again.
						Time.timeScale = 0;
						Pause = true;
						OneTime = false;
				}
		}

		void OnEnable(){
				// On-screen buttons feed the same handler rules as the keyboard; the handler is
				// removed on both disable and destroy.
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
				// Per-axis scale from a 1200x800 layout; at 2400x1600 both factors are 2, so the
				// dialogue box is 1600 by 340.
				float rh = (float)(Screen.width / 1200.00);
				float rv = (float)(Screen.height / 800.00);
				GUI.skin = WormPassedSkin;
				FacedBoxStyle = GUI.skin.GetStyle ("FacedBox");
				int FS = (int)(25 * rv);
				int PL = (int)(180 * rv);
				int PR = (int)(20 * rv);
				// The style and box belong to the skin, so these font and padding values change it
				// for anything else drawing with it.
				WormPassedSkin.box.fontSize = FS;
				FacedBoxStyle.fontSize = FS;
				FacedBoxStyle.padding.left = PL;
				FacedBoxStyle.padding.right = PR;
		
				if (Pause) {
						switch (messages) {
						case 1:
				
								GUI.Box (new Rect (Screen.width / 2 - 400 * rh, 250 * rv, 800 * rh, 170 * rv), message1, "FacedBox");
								GUI.DrawTexture (new Rect (Screen.width / 2 - 375 * rh, 270 * rv, 128 * rh, 128 * rv), AbeFace);
								break;
						case 2:
								GUI.Box (new Rect (Screen.width / 2 - 400 * rh, 250 * rv, 800 * rh, 170 * rv), message2, "FacedBox");
								GUI.DrawTexture (new Rect (Screen.width / 2 - 375 * rh, 270 * rv, 128 * rh, 128 * rv), JacobFace);
								break;
						case 3:
								GUI.Box (new Rect (Screen.width / 2 - 400 * rh, 250 * rv, 800 * rh, 170 * rv), message3, "FacedBox");
								GUI.DrawTexture (new Rect (Screen.width / 2 - 375 * rh, 270 * rv, 128 * rh, 128 * rv), AbeFace);
								break;
						case 4:
								GUI.Box (new Rect (Screen.width / 2 - 400 * rh, 250 * rv, 800 * rh, 170 * rv), message4, "FacedBox");
								GUI.DrawTexture (new Rect (Screen.width / 2 - 375 * rh, 270 * rv, 128 * rh, 128 * rv), JacobFace);
								break;
						}
			
						if (showIns) {
								GUI.Box (new Rect (Screen.width / 2 - 150 * rh, 420 * rv, 300 * rh, 80 * rv), "Press FIRE to continue");
								GUI.Box (new Rect (Screen.width / 2 - 150 * rh, 500 * rv, 300 * rh, 80 * rv), "Press JUMP to skip");
						}
			
				}
		}
	
		private string message1 = "That was a giant worm! This is a crazy world we're living in! Be careful, there might be more of those creatures out there.";
		private string message2 = "What was that?! Another experiment of yours?!";
		private string message3 = "Well, I can tell for sure it was not one of mine. It looked kinda like Robertson's work, I can ask him if you want.";
		private string message4 = "Nevermind...";
}
