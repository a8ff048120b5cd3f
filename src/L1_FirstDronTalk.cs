/*
 * A six-line conversation that plays once, on a frame when EnemyCount.DeadDrones reads exactly 1,
 * unless the saved checkpoint is 2 or more. It pauses the game with Time.timeScale 0 and waits one
 * real second before accepting input. It then advances on Fire (keyboard Fire1 or the EasyButton
 * FireButton) and closes on Jump or after the sixth line. OnGUI draws the current line with
 * alternating portraits and the continue/skip prompts.
 */
using UnityEngine;

public class L1_FirstDronTalk : MonoBehaviour 
{
	private bool Pause;
	bool OneTime;
	int messages;
	GUIStyle FacedBoxStyle;
	public Texture2D AbeFace;
	public Texture2D JacobFace;
	float startTime;
	public GUISkin FirstDroneSkin;
	bool showIns;
	int check;
	
	string message1="What was one of our drones doing out here?"+" "+"and why did it attacked me?";
	string message2="We are as surprised as you are. "+"We knew some of our drones were missing, but we have no clue about "+"who put this one out there.";
	string message3="And, exactly, how many drones are missing?";
	string message4="Let's see, let me check...    Computer says all of them are missing." + " "+"I wonder why nobody realized before.";
	string message5="Maybe it's because of all the junk you store down there. It's impossible " + "to find anything from that mess.";
	string message6="Focus on your mission and let us deal with the storage issues.";
	
	// Use this for initialization
	void Start () 
	{
		// Read once here. PlayerPrefs.GetInt returns 0 when the key is missing, so a fresh save
		// passes the check<2 test. A checkpoint saved later in the same scene does not change this
		// value.
		check=PlayerPrefs.GetInt( "Checkpoint" );
		startTime = 0;
		showIns=false;
		OneTime = true;
		messages=1;
		Pause = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// The comparison is for exactly 1, so the talk starts only on a frame where the count
		// equals 1. OneTime then prevents it from starting again.
		if(EnemyCount.DeadDrones==1 && OneTime == true && check<2)//checkpoint
		{
			// Real time is used because Time.time stops while timeScale is 0. showIns stays false
			// until one real second after this mark.
			startTime = Time.realtimeSinceStartup;
			Time.timeScale = 0;
			Pause = true;
			OneTime = false;
		}
		
		// Message 6 is the last, so the sixth Fire press raises messages to 7 and this check
		// closes the dialog on the following Update.
		if(messages >= 7)
		{
			Time.timeScale = 1;
			Pause = false;
			messages=1;
		}
		
		if(Pause)
		{
			
			if(Time.realtimeSinceStartup >= startTime + 1.0f)
			{
				
				showIns = true;
				
			}
			
			if(Input.GetButtonDown("Fire1") && showIns)
			{
				messages++;
			}
			// Jump skips the rest of the conversation and resets messages to 1 along with
			// unpausing.
			if(Input.GetButtonDown("Jump") && showIns)
			{
				Time.timeScale = 1;
				Pause = false;
				messages=1;
			}
		}
	}
		
		/// <summary>
		/// Subscription follows enable and disable, so a disabled object receives no touch-button
		/// events. OnDestroy repeats the removal, which does nothing if it has already run.
		/// </summary>
		void OnEnable() {
		EasyButton.On_ButtonDown += On_ButtonDown;
	}
	
	void OnDisable() {
		EasyButton.On_ButtonDown -= On_ButtonDown;
	}
	
	void OnDestroy() { 
		EasyButton.On_ButtonDown -= On_ButtonDown;
	}
	
	/// <summary>
	/// Mirrors the Fire1/Jump handling in Update for on-screen buttons, gated on the same Pause and
	/// showIns flags.
	/// </summary>
	void On_ButtonDown (string buttonName)
	{
		if(buttonName == "FireButton" && Pause && showIns)
		{
			messages++;
		}
		if(buttonName== "JumpButton" && Pause && showIns)
		{
			Time.timeScale = 1;
			Pause = false;
			messages = 1;
		}
	}

	
	void OnGUI()
	{
		// Sizes are authored for a 1200x800 screen and scaled by these ratios. Font size and
		// padding follow ResY only.
		float ResX = Screen.width / 1200.0f;
		float ResY = Screen.height / 800.0f;
		//set the GUISkin that defines the default custom style 
		GUI.skin = FirstDroneSkin;
		FacedBoxStyle=GUI.skin.GetStyle("FacedBox");

		//Font Sizes
		int FontSizeDialogBox = (int)(25 * ResY);
		int DialogPaddingLeft= (int)(180 * ResY);
		int DialogPaddingRight= (int)(20 * ResY);
		FacedBoxStyle.fontSize = FontSizeDialogBox;
		FirstDroneSkin.box.fontSize = FontSizeDialogBox;
		// The 180-unit left padding keeps the text clear of the 128-unit portrait, which sits 25
		// units inside the box's left edge.
		FacedBoxStyle.padding.left = DialogPaddingLeft;
		FacedBoxStyle.padding.right= DialogPaddingRight;

		if(Pause)
		{
			// Odd messages show JacobFace and even ones show AbeFace, so the two speakers
			// alternate. A value of 7 matches no case and draws no line during the frame before
			// Update closes the dialog.
			switch (messages)
			{
				case 1:
					GUI.Box (new Rect(Screen.width/2-(400)*ResX, 250 * ResY,800 * ResX, 170 * ResY),message1,"FacedBox");
					GUI.DrawTexture(new Rect(Screen.width/2-(375) * ResX, 270 * ResY, 128 * ResX, 128 * ResY), JacobFace);
				break;
				
				case 2:
					GUI.Box (new Rect(Screen.width/2-(400)*ResX, 250 * ResY,800 * ResX, 170 * ResY),message2,"FacedBox");
					GUI.DrawTexture(new Rect(Screen.width/2-(375) * ResX, 270 * ResY, 128 * ResX, 128 * ResY), AbeFace);
				break;
				
				case 3:
					GUI.Box (new Rect(Screen.width/2-(400)*ResX, 250 * ResY,800 * ResX, 170 * ResY),message3,"FacedBox");
					GUI.DrawTexture(new Rect(Screen.width/2-(375) * ResX, 270 * ResY, 128 * ResX, 128 * ResY), JacobFace);
				break;
				
				case 4:
					GUI.Box (new Rect(Screen.width/2-(400)*ResX, 250 * ResY,800 * ResX, 170 * ResY),message4,"FacedBox");
					GUI.DrawTexture(new Rect(Screen.width/2-(375) * ResX, 270 * ResY, 128 * ResX, 128 * ResY), AbeFace);
				break;
				
				case 5:
					GUI.Box (new Rect(Screen.width/2-(400)*ResX, 250 * ResY,800 * ResX, 170 * ResY),message5,"FacedBox");
					GUI.DrawTexture(new Rect(Screen.width/2-(375) * ResX, 270 * ResY, 128 * ResX, 128 * ResY), JacobFace);
				break;
				
				case 6:
					GUI.Box (new Rect(Screen.width/2-(400)*ResX, 250 * ResY,800 * ResX, 170 * ResY),message6,"FacedBox");
					GUI.DrawTexture(new Rect(Screen.width/2-(375) * ResX, 270 * ResY, 128 * ResX, 128 * ResY), AbeFace);
				break;
			}

			// The prompts appear only after the one-second delay, when Fire and Jump are accepted.
			if(showIns)
			{
				GUI.Box (new Rect(Screen.width/2-(150)*ResX, 420 * ResY,300 * ResX, 80 * ResY),"Press FIRE to continue");
				GUI.Box (new Rect(Screen.width/2-(150)*ResX, 500 * ResY,300 * ResX, 80 * ResY),"Press JUMP to skip");
			}
			
		}
	}
}
