/*
 * A one-time tutorial dialog shown the first time the Player-tagged object enters this trigger.
 * Entry freezes the game by setting Time.timeScale to 0 and records the real time. Update keeps
 * running and unlocks input one real second later. Fire, from the keyboard or the EasyButton
 * FireButton, steps through the two messages, and Jump closes the dialog at once; both paths
 * restore timeScale to 1. OnGUI draws the current message with a portrait and, once input is
 * unlocked, the prompts.
 */
using UnityEngine;

public class L1_FallingRockIns : MonoBehaviour
{
	public GUISkin RockSkin;
	private bool Pause;
	bool OneTime;
	int messages;
	GUIStyle FacedBoxStyle;
	string message1="Look, there are some rocks in the ceiling. You could use your"+ 
	" "+ "sonic explosion device to make them fall.";
	string message2="Who knows, maybe you can use them to kill some creatures or even find some goods.";
	public Texture2D AbeFace;
	/// <summary>
	/// Real time at trigger entry. realtimeSinceStartup keeps advancing while timeScale is 0,
	/// unlike Time.time.
	/// </summary>
	float startTime;
	bool showIns;

	// Use this for initialization
	void Start () 
	{
		startTime = 0;
		showIns=false;
		OneTime = true;
		messages=1;
		Pause = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
		
		// This check runs before the frame's input, so the dialog closes on the Update after the
		// Fire press that moves past message 2.
		if(messages >= 3)
		{
			Time.timeScale = 1;
			Pause = false;
			messages=1;
		}
		
		if(Pause)
		{
			// The one-second delay stops a press made as the dialog opens from advancing or
			// skipping it immediately.
			if(Time.realtimeSinceStartup >= startTime + 1.0f)
			{
				showIns = true;
			}
			
			if(Input.GetButtonDown("Fire1") && showIns)
			{
				messages++;
			}

			if(Input.GetButtonDown("Jump") && showIns)
			{
				Time.timeScale = 1;
				Pause = false;
				messages=1;
			}			
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "Player" && OneTime == true)
		{	
			startTime = Time.realtimeSinceStartup;
			Time.timeScale = 0;
			Pause = true;
			// Clearing OneTime stops later entries into the trigger from reopening the dialog.
			OneTime = false;
		}
	}
	
	/// <summary>
	/// The touch-button handler is subscribed only while the component is enabled. OnDestroy
	/// repeats the removal, which does nothing if it has already happened.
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
	/// The on-screen-button counterpart of the Fire1/Jump checks in Update, with the same Pause and
	/// showIns gates.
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
		float ResX = Screen.width / 1200.0f;
		float ResY = Screen.height / 800.0f;
		//set the GUISkin that defines the default custom style 
		GUI.skin = RockSkin;
		FacedBoxStyle=GUI.skin.GetStyle("FacedBox");

		
		//Font Sizes
		int FontSizeDialogBox = (int)(25 * ResY);
		int DialogPaddingLeft= (int)(180 * ResY);
		int DialogPaddingRight= (int)(20 * ResY);
		// Both the skin's plain box style and FacedBox get the scaled font size, so the prompt
		// boxes scale along with the message.
		RockSkin.box.fontSize = FontSizeDialogBox;
		FacedBoxStyle.fontSize = FontSizeDialogBox;
		FacedBoxStyle.padding.left = DialogPaddingLeft;
		FacedBoxStyle.padding.right= DialogPaddingRight;

		if(Pause)
		{
			switch (messages)
			{
				//1 = displays the first message
				case 1:
					GUI.Box (new Rect(Screen.width/2-(400)*ResX, 250 * ResY,800 * ResX, 170 * ResY),message1,"FacedBox");
					GUI.DrawTexture(new Rect(Screen.width/2-(375) * ResX, 270 * ResY, 128 * ResX, 128 * ResY), AbeFace);
				break;
				
				//2 = displays the second message
				case 2:
					GUI.Box (new Rect(Screen.width/2-(400)*ResX, 250 * ResY,800 * ResX, 170 * ResY),message2,"FacedBox");
					GUI.DrawTexture(new Rect(Screen.width/2-(375) * ResX, 270 * ResY, 128 * ResX, 128 * ResY), AbeFace);
				break;	
			}
			
			if(showIns)
			{
				// The prompts are drawn only once showIns allows input to be taken.
				GUI.Box (new Rect(Screen.width/2-(150)*ResX, 420 * ResY,300 * ResX, 80 * ResY),"Press FIRE to continue");
				GUI.Box (new Rect(Screen.width/2-(150)*ResX, 500 * ResY,300 * ResX, 80 * ResY),"Press JUMP to skip");
			}
			
		}
	}

}
