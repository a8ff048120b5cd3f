/*
 * Shows a six-line conversation once, after a titan is killed (EnemyCount.DeadTitans above 0), but
 * only when the Checkpoint pref read in Start is 0. After one second of scaled time it freezes the
 * game with Time.timeScale 0 and works as a paused dialogue. One real second later, Fire from the
 * keyboard or an EasyButton advances messages and Jump skips. OnGUI draws the current line with a
 * portrait, and Update restores time once messages reaches 7.
 */
using UnityEngine;

public class L1_FirtsTitanMessages : MonoBehaviour 
{
	private bool Pause;
	
	private string message1 = "Was it another of your specimens?";
	private string message2 = "It's hard to say, they have evolved to adapt, and they did pretty well.";
	private string message3 = "It looks like you have lost some water, you can use those big creatures " +
		"to refill your tanks.";
	private string message4 = "Just stand by the corpse and the 'automatic dryer' will do all the work.";
	private string message5 = "But remember, this is a delicate piece of machine, so you must stay " +
		"completely quiet for it to work properly.";
	private string message6 = "It also won't work if there's any of those small creatures near you. " +
		"Try to charge your water tanks now.";

	private bool OneTime;
	private int messages;
	private GUIStyle FacedBoxStyle;
	public Texture2D AbeFace;
	public Texture2D JacobFace;
	private float startTime;
	private float activateTime;
	private bool showIns;
	public GUISkin FirstTitanSkin;
	/// <summary>
	/// Checkpoint pref as read in Start; later changes to the pref during play are not seen here.
	/// </summary>
	private int check;
	
	void Start () 
	{
		check = PlayerPrefs.GetInt("Checkpoint");

		startTime = 0;
		activateTime = 1;

		showIns = false;
		
		OneTime = true;
		messages = 1;
		this.Pause = false;
	}
	
	void Update ()
	{
		// The one-second countdown only advances in frames where a titan has died and the level
		// began at checkpoint 0.
		if(EnemyCount.DeadTitans > 0 && OneTime && check == 0)
		{
			activateTime -= Time.deltaTime;
			
			if(activateTime <= 0)
			{
				// Real time is stored because scaled time stops while timeScale is 0.
				startTime = Time.realtimeSinceStartup;
				Time.timeScale=0;
				this.Pause = true;
				OneTime = false;
			}
		}
		
		// 7 is one past the last line, so the talk closes on the frame after the sixth line is
		// passed with Fire.
		if(messages >= 7)
		{
			Time.timeScale = 1;
			this.Pause = false;
			messages = 1;
		}
		
		if(this.Pause == true)
		{
			// Prompts and input wait one real second after the freeze, so presses in that second
			// are ignored.
			if(Time.realtimeSinceStartup >= startTime+1)
			{
				showIns = true;
			}

			if(Input.GetButtonDown ("Fire1") && showIns)
			{
				messages+=1;
			}
			
			if(Input.GetButtonDown ("Jump") && showIns)
			{
				Time.timeScale = 1;
				this.Pause = false;
				messages = 1;
			}
		}
	}

	void OnEnable()
	{
		// Unsubscribing in both OnDisable and OnDestroy keeps the static event from calling this
		// component after it is disabled or destroyed.
		EasyButton.On_ButtonDown += On_ButtonDown;
	}

	void OnDisable()
	{
		EasyButton.On_ButtonDown -= On_ButtonDown;
	}
	
	void OnDestroy()
	{
		EasyButton.On_ButtonDown -= On_ButtonDown;
	}

	/// <summary>
	/// Same rules as the keyboard checks in Update, applied to the FireButton and JumpButton touch
	/// buttons.
	/// </summary>
	void On_ButtonDown(string buttonName)
	{	
		if(buttonName == "FireButton" && this.Pause==true  && showIns)
		{
			messages+=1;
		}
		
		if(buttonName == "JumpButton" && this.Pause==true  && showIns)
		{ 
			Time.timeScale = 1;
			this.Pause = false;
			messages = 1;
		} 
	}
	
	void OnGUI()
	{
		float TXscreenRatio; 
		float screenRatio;
		// Layout is in units of a 1200 by 800 screen: x values scale by width, while y values and
		// font size scale by height.
		TXscreenRatio = (float) Screen.width / 1200;
		screenRatio = (float) Screen.height / 800;
		
		GUI.skin = FirstTitanSkin;
		FacedBoxStyle = GUI.skin.GetStyle("FacedBox");
		
		int txtSz = (int) (25 * screenRatio);
		
		int paddingLeft = (int) (180 * screenRatio); 
		int paddingRight = (int) (20 * screenRatio);
		
		FacedBoxStyle.fontSize = txtSz;
		FirstTitanSkin.box.fontSize = txtSz;
		
		FacedBoxStyle.padding.left = paddingLeft; 
		FacedBoxStyle.padding.right = paddingRight;
		
		
		if(this.Pause==true)
		{
			if(messages == 1)
			{
				GUI.Box(new Rect(Screen.width/2-400*TXscreenRatio, 250*screenRatio, 800*TXscreenRatio, 170*screenRatio), message1, "FacedBox");
				GUI.DrawTexture(new Rect(Screen.width/2-375*TXscreenRatio, 270*screenRatio, 128*TXscreenRatio, 128*screenRatio), JacobFace); 
			}
			
			if(messages==2)
			{
				GUI.Box(new Rect(Screen.width/2-400*TXscreenRatio, 250*screenRatio, 800*TXscreenRatio, 170*screenRatio), message2, "FacedBox");
				GUI.DrawTexture(new Rect(Screen.width/2-375*TXscreenRatio, 270*screenRatio, 128*TXscreenRatio, 128*screenRatio), AbeFace); 
			}
			
			if(messages==3)
			{
				GUI.Box(new Rect(Screen.width/2-400*TXscreenRatio, 250*screenRatio, 800*TXscreenRatio, 170*screenRatio), message3, "FacedBox");
				GUI.DrawTexture(new Rect(Screen.width/2-375*TXscreenRatio, 270*screenRatio, 128*TXscreenRatio, 128*screenRatio), AbeFace); 
			}
			
			if(messages==4)
			{
				GUI.Box(new Rect(Screen.width/2-400*TXscreenRatio, 250*screenRatio, 800*TXscreenRatio, 170*screenRatio), message4, "FacedBox");
				GUI.DrawTexture(new Rect(Screen.width/2-375*TXscreenRatio, 270*screenRatio, 128*TXscreenRatio, 128*screenRatio), AbeFace); 
			}
			
			if(messages==5)
			{
				GUI.Box(new Rect(Screen.width/2-400*TXscreenRatio, 250*screenRatio, 800*TXscreenRatio, 170*screenRatio), message5, "FacedBox");
				GUI.DrawTexture(new Rect(Screen.width/2-375*TXscreenRatio, 270*screenRatio, 128*TXscreenRatio, 128*screenRatio), AbeFace); 
			}
			
			if(messages==6)
			{
				GUI.Box(new Rect(Screen.width/2-400*TXscreenRatio, 250*screenRatio, 800*TXscreenRatio, 170*screenRatio), message6, "FacedBox");
				GUI.DrawTexture(new Rect(Screen.width/2-375*TXscreenRatio, 270*screenRatio, 128*TXscreenRatio, 128*screenRatio), AbeFace); 
			}	

			// Shown under the box once showIns is set, telling the player how to continue or skip.
			if(showIns)
			{
				GUI.Box(new Rect(Screen.width/2-150*TXscreenRatio, 420*screenRatio, 300*TXscreenRatio, 80*screenRatio), "Press FIRE to continue"); 
				GUI.Box(new Rect(Screen.width/2-150*TXscreenRatio, 500*screenRatio, 300*TXscreenRatio, 80*screenRatio), "Press JUMP to skip"); 
			}
		}
	}
}
