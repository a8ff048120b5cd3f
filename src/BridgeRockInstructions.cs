/*
 * Shows a one-time dialogue that stops the game when the player first enters this trigger.
 * Freezing time sets Pause; Update and On_ButtonDown then move through six messages, each drawn by
 * OnGUI with a portrait. The Fire input advances one message, and Jump skips the rest. Passing the
 * last message or skipping restores time and turns on the Halo. When the glow timer runs out, the
 * object is destroyed. Start removes the object at once if the saved checkpoint is 3.
 */
using UnityEngine;

public class BridgeRockInstructions : MonoBehaviour 
{
	public GUISkin BidgeRockSkin;
	private bool Pause;
	private bool OneTime;
	private int	 messages;
	public Texture2D AbeFace;
	public Texture2D JacobFace;
	private string message1 = "It seems that your path is blocked. Try to shoot that rock over there.";
	private string message2 = "Do you think that would help?";
	private string message3 = "We're not completely sure, but, anyway, what's the worst thing that could happen?";
	private string message4 = "Maybe it doesn't help at all, but at least you won't die from boredom.";
	private string message5 = "And we are sure at 95% that the rock ain't gonna try to defend itself, or fight you back.";
	private string message6 = "Thanks Abe, you're such a great help.";
	private bool glow;
	private Behaviour glowing;
	/// <summary>
	/// Counts down only while glow is true, using scaled time, so it runs after timeScale is back
	/// to 1.
	/// </summary>
	private float timeGlowing = 3.0f;	// glow in seconds
	private int checkpoint;
	private GUIStyle FacedBoxStyle;

	private float startTime;
	private bool showIns;

	// Use this for initialization
	void Start () 
	{
		startTime = 0;
		showIns = false;

		OneTime = true;
		messages = 1;
		Pause = false;

		glow = false;
		// Needs a Halo component on this object; the string lookup returns a Component, which is
		// cast to Behaviour so enabled can be toggled.
		glowing = GetComponent("Halo") as Behaviour;
		glowing.enabled = false;

		// GetInt returns 0 when the key is absent, so only a saved value of exactly 3 skips the
		// dialogue.
		checkpoint = PlayerPrefs.GetInt ("Checkpoint");
		if (checkpoint == 3)
			Destroy (this.gameObject);
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (glow)
		{
			glowing.enabled = true;
			timeGlowing -= Time.deltaTime;
		}
		if (timeGlowing <= 0)
		{
			glowing.enabled = false;
			glow = false;
			Destroy(gameObject);
		}


		// Six Fire presses take messages from 1 to 7, which ends the dialogue just like a skip
		// does.
		if (messages >= 7)
		{
			Time.timeScale = 1.0f;
			Pause = false;
			glow = true;
			messages = 1;
		}


			if (Pause)				// PAUSE MENU LOOP
			{
				// Real time is used because timeScale is 0 and scaled time stands still; input
				// stays ignored for one real second after the pause begins.
				if (Time.realtimeSinceStartup >= startTime + 1.0f)
				{
					showIns = true;
				}
				// CONTINUE BUTTON
				if (Input.GetButtonDown("Fire1") && showIns)
				{
					messages++;								// CONTINUE THE GAME
				}
				if (Input.GetButtonDown("Jump") && showIns)
				{
					Time.timeScale = 1.0f;
					Pause = false;
					glow = true;
					messages = 1;
				}
			}
	}

	void OnTriggerEnter(Collider other)
	{
		// OneTime makes sure only the first Player entry triggers the pause.
		if (other.gameObject.tag == "Player" && OneTime == true)
		{
			startTime = Time.realtimeSinceStartup;
			Time.timeScale = 0.0f;
			Pause = true;
			OneTime = false;

		}
	}

	void OnEnable () 
	{
		EasyButton.On_ButtonDown += On_ButtonDown;
	}
	void OnDisable () 
	{
		EasyButton.On_ButtonDown -= On_ButtonDown;
	}
	void OnDestroy () 
	{ 
		// Removing a handler that is not attached does nothing, so running this after OnDisable is
		// harmless.
		EasyButton.On_ButtonDown -= On_ButtonDown;
	}
	/// <summary>
	/// Repeats the Fire and Jump handling from Update for the EasyButton touch controls.
	/// </summary>
	void On_ButtonDown (string buttonName) 
	{
		if(buttonName == "FireButton" && Pause && showIns)		// CONTINUE BUTTON FOR iOS and Android
		{
			messages++;							// CONTINUE THE GAME
		}
		if(buttonName == "JumpButton" && Pause && showIns)		// CONTINUE BUTTON FOR iOS and Android
		{
			Time.timeScale = 1.0f;
			Pause = false;
			glow = true;
			messages = 1;
		}
	}


	void OnGUI()
	{
		// Layout is scaled against a 1200x800 reference; at 1920x1080, widthMod is 1.6 and
		// heightMod is 1.35, which gives a font size of (int)33.75 = 33.
		float widthMod = (float)(Screen.width / 1200.0);
		float heightMod = (float)(Screen.height / 800.0);

		GUI.skin = BidgeRockSkin;
		FacedBoxStyle = GUI.skin.GetStyle("FacedBox");

		int fontModifier = (int)(25 * heightMod);

		int paddingLeft = (int)(180 * heightMod);
		int paddingRight = (int)(20 * heightMod);

		FacedBoxStyle.fontSize = fontModifier;
		BidgeRockSkin.box.fontSize = fontModifier;

		FacedBoxStyle.padding.left = paddingLeft;
		FacedBoxStyle.padding.right = paddingRight;


		if (Pause)		// PAUSE MENU GUI
		{
			// A value of 7 matches no case, so in the frame between the last Fire press and the
			// next Update reset, only the prompts are drawn.
			switch (messages)
			{
			case 1:
				GUI.Box(new Rect(Screen.width / 2f-400*widthMod,250*heightMod,800*widthMod,170*heightMod),message1,"FacedBox");
				GUI.DrawTexture(new Rect(Screen.width / 2f-375*widthMod, 270*heightMod, 128*widthMod, 128*heightMod),AbeFace);
				break;
			case 2:
				GUI.Box(new Rect(Screen.width / 2f-400*widthMod,250*heightMod,800*widthMod,170*heightMod),message2,"FacedBox");
				GUI.DrawTexture(new Rect(Screen.width / 2f-375*widthMod, 270*heightMod, 128*widthMod, 128*heightMod),JacobFace);
				break;
			case 3:
				GUI.Box(new Rect(Screen.width / 2f-400*widthMod,250*heightMod,800*widthMod,170*heightMod),message3,"FacedBox");
				GUI.DrawTexture(new Rect(Screen.width / 2f-375*widthMod, 270*heightMod, 128*widthMod, 128*heightMod),AbeFace);
				break;
			case 4:
				GUI.Box(new Rect(Screen.width / 2f-400*widthMod,250*heightMod,800*widthMod,170*heightMod),message4,"FacedBox");
				GUI.DrawTexture(new Rect(Screen.width / 2f-375*widthMod, 270*heightMod, 128*widthMod, 128*heightMod),AbeFace);
				break;
			case 5:
				GUI.Box(new Rect(Screen.width / 2f-400*widthMod,250*heightMod,800*widthMod,170*heightMod),message5,"FacedBox");
				GUI.DrawTexture(new Rect(Screen.width / 2f-375*widthMod, 270*heightMod, 128*widthMod, 128*heightMod),AbeFace);
				break;
			case 6:
				GUI.Box(new Rect(Screen.width / 2f-400*widthMod,250*heightMod,800*widthMod,170*heightMod),message6,"FacedBox");
				GUI.DrawTexture(new Rect(Screen.width / 2f-375*widthMod, 270*heightMod, 128*widthMod, 128*heightMod),JacobFace);
				break;
			}


			
			if (showIns)
			{
				GUI.Box(new Rect(Screen.width / 2f-150*widthMod, 420*heightMod,300*widthMod,80*heightMod),"Press FIRE to continue");
				GUI.Box(new Rect(Screen.width / 2f-150*widthMod, 500*heightMod,300*widthMod,80*heightMod),"Press JUMP to skip");
			}
		}
	}
}
