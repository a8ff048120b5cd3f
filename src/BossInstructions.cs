/*
 * Runs a nine-line dialogue the first time the player enters this trigger. It freezes the game
 * with Time.timeScale = 0, and OnGUI draws the current line in a "FacedBox" with one of two
 * portraits. OnTriggerEnter starts the dialogue. Update and the EasyButton handler share the
 * messages counter and the Pause and showIns flags: fire advances a line and jump ends the
 * dialogue. Prompts and input wait one real second, and once messages reaches 10, Update restores
 * time and clears Pause.
 */
using UnityEngine;

[ExecuteInEditMode]
public class BossInstructions : MonoBehaviour {
	
		public GUISkin BossSkin;
		/// <summary>
		/// True while the dialogue is on screen; OnGUI draws boxes only while it is set.
		/// </summary>
		bool Pause;
		/// <summary>
		/// Lets the trigger start the dialogue just once after Start.
		/// </summary>
		bool OneTime;
		/// <summary>
		/// 1-based index of the line shown; 10 means the player has advanced past the ninth and
		/// last line.
		/// </summary>
		private int  messages;
		private GUIStyle FacedBoxStyle;
		public Texture2D AbeFace;
		public Texture2D JacobFace;
		/// <summary>
		/// Kept in real time because scaled time stands still while timeScale is 0.
		/// </summary>
		float startTime;
		bool showIns;
		// Use this for initialization
		void Start(){
				startTime = 0;
				showIns = false;
				OneTime = true;
				messages = 1;
				Pause = false;
		}
	
		// Update is called once per frame
		void Update(){
				// Checked before input, so the frame after the ninth line is advanced (messages
				// becomes 10) unpauses and rewinds the counter to 1.
				if (messages >= 10) {
						Time.timeScale = 1;
						Pause = false;
						messages = 1;
				}
		
				if (Pause) {
						// Enables prompts and input one real second after the trigger; a trigger
						// at 42.0 s enables them at 43.0 s.
						if (Time.realtimeSinceStartup >= startTime + 1) {
								showIns = true;
						}
		
						// Update still runs at timeScale 0, so the keyboard works during the
						// pause.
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
						// Zero time scale stops physics and deltaTime-driven movement, while
						// realtimeSinceStartup keeps counting.
						Time.timeScale = 0;
						Pause = true;
						OneTime = false;
				}
		}


		void OnEnable(){
				// On-screen buttons drive the same counter and flags as the keyboard; the handler
				// is removed on both disable and destroy.
				EasyButton.On_ButtonDown += this.On_ButtonDown;
		}
		void OnDisable(){
				EasyButton.On_ButtonDown -= this.On_ButtonDown;
		}
		void OnDestroy(){
				EasyButton.On_ButtonDown -= this.On_ButtonDown;
		}
	
		void On_ButtonDown(string buttonName){
				// Same conditions as the keyboard path: only while paused and after the one-second
				// delay.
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
				// Layout is authored for 1200x800 and scaled per axis; at 1920x1080, rh = 1.6 and
				// rv = 1.35, so the box spans x 320 to 1600 and the font is (int)(25 * 1.35) = 33.
				float rh = (float)(Screen.width / 1200.00);
				float rv = (float)(Screen.height / 800.00);
				GUI.skin = BossSkin;
				// The returned style belongs to the skin, so these sizes change the skin itself
				// for anything else drawing with it.
				FacedBoxStyle = GUI.skin.GetStyle ("FacedBox");
				int FS = (int)(25 * rv);
				int PL = (int)(180 * rv);
				int PR = (int)(20 * rv);
				FacedBoxStyle.fontSize = FS;
				BossSkin.box.fontSize = FS;
				// Left padding of 180 * rv keeps the text clear of the portrait, which starts 25 *
				// rh inside the box and is 128 * rh wide.
				FacedBoxStyle.padding.left = PL;
				FacedBoxStyle.padding.right = PR;
		
				if (Pause) {
						// Odd lines show AbeFace and even lines show JacobFace; any other value
						// draws no line.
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
						case 5:
				
								GUI.Box (new Rect (Screen.width / 2 - 400 * rh, 250 * rv, 800 * rh, 170 * rv), message5, "FacedBox");
								GUI.DrawTexture (new Rect (Screen.width / 2 - 375 * rh, 270 * rv, 128 * rh, 128 * rv), AbeFace);
								break;
						case 6:
								GUI.Box (new Rect (Screen.width / 2 - 400 * rh, 250 * rv, 800 * rh, 170 * rv), message6, "FacedBox");
								GUI.DrawTexture (new Rect (Screen.width / 2 - 375 * rh, 270 * rv, 128 * rh, 128 * rv), JacobFace);
								break;
						case 7:
								GUI.Box (new Rect (Screen.width / 2 - 400 * rh, 250 * rv, 800 * rh, 170 * rv), message7, "FacedBox");
								GUI.DrawTexture (new Rect (Screen.width / 2 - 375 * rh, 270 * rv, 128 * rh, 128 * rv), AbeFace);
								break;
						case 8:
								GUI.Box (new Rect (Screen.width / 2 - 400 * rh, 250 * rv, 800 * rh, 170 * rv), message8, "FacedBox");
								GUI.DrawTexture (new Rect (Screen.width / 2 - 375 * rh, 270 * rv, 128 * rh, 128 * rv), JacobFace);
								break;
						case 9:
								GUI.Box (new Rect (Screen.width / 2 - 400 * rh, 250 * rv, 800 * rh, 170 * rv), message9, "FacedBox");
								GUI.DrawTexture (new Rect (Screen.width / 2 - 375 * rh, 270 * rv, 128 * rh, 128 * rv), AbeFace);
								break;
						}
			
						// Prompts sit under the 170 * rv tall box, which ends at 420 * rv.
						if (showIns) {
								GUI.Box (new Rect (Screen.width / 2 - 150 * rh, 420 * rv, 300 * rh, 80 * rv), "Press FIRE to continue");
								GUI.Box (new Rect (Screen.width / 2 - 150 * rh, 500 * rv, 300 * rh, 80 * rv), "Press JUMP to skip");
						}
			
				}
		}
	
		private string message1 = "Our radars have found another giant worm. It seems that you're trapped, so you'll have to fight it back.";
		private string message2 = "I thought you told me that my best chance was to run as hell.";
		private string message3 =
			"Well, to be sincere, we don't think that your actual weapons could even make a scratch on the worm's shield.";
		private string message4 = "So what do I do then???!!!";
		private string message5 =
			"While your weapons won't kill it, maybe you'll be able to stunt it for a moment. Then you can try to dry that thing out";
		private string message6 = "Do you think it can work?";
		private string message7 = "I hope so, and after all you don't have many options here. Oh, also it seems to be some drones chasing you.";
		private string message8 = "As if things weren't bad enough.";
		private string message9 = "Don't be such a complainer, you must hurry up, we are getting out of water ourselves.";
}
