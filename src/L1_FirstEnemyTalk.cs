/*
 * Shows a one-time, sixteen-line conversation that freezes the game once the player has at least
 * one kill (NumberOfKills.Kills) while PlayerOnStartArea.OnStartArea is true. Update counts down
 * the trigger delay, then sets Time.timeScale to 0 and raises Pause. From that point it measures
 * real time, because scaled time no longer advances. Fire moves messages forward, whether it comes
 * from the keyboard in Update or from an EasyButton touch event in On_ButtonDown, and Jump ends
 * the talk at once. OnGUI reads Pause and messages every frame to draw the current line with a
 * portrait, and Update restores normal time once messages passes the last line.
 */
using UnityEngine;

public class L1_FirstEnemyTalk : MonoBehaviour 
{
	/// <summary>
	/// True from the moment time is frozen until the talk ends or is skipped; it gates both input
	/// paths and all drawing.
	/// </summary>
	private bool Pause;

	private string message1 = "What was that thing?!";
	private string message2 = "It looked like some specimens I was working with a long time ago.";
	private string message3 = "We were trying to mutate all kind of animals to make them more suitable " +
		"for the new conditions of the planet.";
	private string message4 = "But, after a while, we saw that our efforts were unrewarded, so we abandoned " +
		"the research.";
	private string message5 = "And what happened with the specimens you mutated?";
	private string message6 = "They didn't seem to adapt well to the new environment, so they were useless " +
		"for us. We just got rid of them.";
	private string message7 = "Let me guess, you flushed them down the toilet.";
	private string message8 = "Well...  yes, anyway we thought they would die out there...";
	private string message9 = "And now the 'aligators' have grown up...  I'm beginning to understand why " +
		"you insisted on giving me the gun.";
	private string message10 = "After all, the research was a complete success. " +
		"We should be glad about that.";
	private string message11 = "If you say so... I only hope that your 'specimens' don't kill me.";
	private string message12 = "They seem to be attracted by the water you are carrying, so the more " +
		"water you have, the more of these creatures will pursue you.";
	private string message13 = "But it could be worst, at least they are easy to defeat. You can also " +
		"use your sonic explosion device to push them far away.";
	private string message14 = "Press and maintain your POW button to charge it, then release it to make an " +
		"explosion. More power means bigger explosions.";
	private string message15 = "It won't affect you, but I can't wait to see what it can do against those creatures.";
	private string message16 = "Keep moving, remember that our lives depend on you.";

	/// <summary>
	/// Cleared when the talk starts and set to true only in Start, so the conversation can begin at
	/// most once.
	/// </summary>
	private bool OneTime;
	/// <summary>
	/// One-based index of the line being shown: 1 to 16 are drawn, and 17 means the last line has
	/// been passed.
	/// </summary>
	private int messages;
	private GUIStyle FacedBoxStyle;
	public Texture2D AbeFace;
	public Texture2D JacobFace;
	/// <summary>
	/// Real time, in seconds since startup, at which the game was frozen; used for the one-second
	/// input delay.
	/// </summary>
	private float startTime;
	/// <summary>
	/// Seconds of scaled time the trigger condition must hold before the talk opens.
	/// </summary>
	private float activateTime;
	/// <summary>
	/// Stays false for the first real second of the pause, so presses in that second are ignored;
	/// nothing sets it back to false after Start.
	/// </summary>
	private bool showIns;
	public GUISkin FirstTalkSkin;

	void Start () 
	{
		startTime = 0;
		activateTime = 1;

		showIns = false;

		OneTime = true;
		messages = 1;
		this.Pause = false;
	}
	
	void Update ()
	{
		// The countdown only runs in frames where all three conditions hold, so the one second
		// adds up across interruptions: leaving the start area after 0.6 s keeps the remaining 0.4
		// s for when the player returns.
		if(NumberOfKills.Kills>0 && OneTime && PlayerOnStartArea.OnStartArea)
		{
			activateTime -= Time.deltaTime;

			if(activateTime <= 0)
			{
				// Time.deltaTime is 0 once timeScale is 0, so the start of the pause is stored in
				// real time instead.
				startTime = Time.realtimeSinceStartup;
				Time.timeScale=0;
				this.Pause = true;
				OneTime = false;
			}
		}

		// Ends the talk on the frame after messages reaches 17; setting messages back to 1 does
		// not restart it, because OneTime is already false.
		if(messages >= 17)
		{
			Time.timeScale = 1;
			this.Pause = false;
			messages = 1;
		}

		if(this.Pause == true)
		{
			// Example: frozen at real time 40.2, so prompts and input are enabled from 41.2 on.
			if(Time.realtimeSinceStartup >= startTime+1)
			{
				showIns = true;
			}

			// GetButtonDown is true only on the frame of the press, so holding the button advances
			// just one line.
			if(Input.GetButtonDown ("Fire1") && showIns)
			{
				messages+=1;
			}

			// Skipping leaves the same state as finishing: normal time, no pause, index back to 1.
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
		// The event is static, so the handler is removed again in OnDisable and OnDestroy;
		// otherwise it would keep being called for a disabled or destroyed object. Removing a
		// handler that is no longer attached has no effect.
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
	/// Touch-button counterpart of the Fire1 and Jump checks in Update, under the same Pause and
	/// showIns conditions.
	/// </summary>
	void On_ButtonDown(string buttonName)
	{	
		if(buttonName == "FireButton" && this.Pause==true && showIns)
		{
			messages+=1;
		}
		
		if(buttonName == "JumpButton" && this.Pause==true && showIns)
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
		// Scale factors from a 1200 by 800 reference layout. At 1920 by 1080, TXscreenRatio is 1.6
		// and screenRatio is 1.35, so the font size is (int)(25 * 1.35) = 33 and the left padding
		// is 243.
		TXscreenRatio = (float) Screen.width / 1200;
		screenRatio = (float) Screen.height / 800;
		
		GUI.skin = FirstTalkSkin;
		FacedBoxStyle = GUI.skin.GetStyle("FacedBox");
		
		int txtSz = (int) (25 * screenRatio);
		
		int paddingLeft = (int) (180 * screenRatio); 
		int paddingRight = (int) (20 * screenRatio);
		
		// These assignments write into the shared styles of the assigned GUISkin every frame, so
		// anything else drawing with the same skin sees these sizes too.
		FacedBoxStyle.fontSize = txtSz;
		FirstTalkSkin.box.fontSize = txtSz;
		
		// The box starts 400 reference units left of centre and the portrait 375, so the
		// 128-unit-wide portrait covers units 25 to 153 of the box. The 180-unit left padding
		// starts the text after it.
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
				GUI.DrawTexture(new Rect(Screen.width/2-375*TXscreenRatio, 270*screenRatio, 128*TXscreenRatio, 128*screenRatio), JacobFace); 
			}
			
			if(messages==6)
			{
				GUI.Box(new Rect(Screen.width/2-400*TXscreenRatio, 250*screenRatio, 800*TXscreenRatio, 170*screenRatio), message6, "FacedBox");
				GUI.DrawTexture(new Rect(Screen.width/2-375*TXscreenRatio, 270*screenRatio, 128*TXscreenRatio, 128*screenRatio), AbeFace); 
			}

			if(messages==7)
			{
				GUI.Box(new Rect(Screen.width/2-400*TXscreenRatio, 250*screenRatio, 800*TXscreenRatio, 170*screenRatio), message7, "FacedBox");
				GUI.DrawTexture(new Rect(Screen.width/2-375*TXscreenRatio, 270*screenRatio, 128*TXscreenRatio, 128*screenRatio), JacobFace); 
			}

			if(messages==8)
			{
				GUI.Box(new Rect(Screen.width/2-400*TXscreenRatio, 250*screenRatio, 800*TXscreenRatio, 170*screenRatio), message8, "FacedBox");
				GUI.DrawTexture(new Rect(Screen.width/2-375*TXscreenRatio, 270*screenRatio, 128*TXscreenRatio, 128*screenRatio), AbeFace); 
			}

			if(messages==9)
			{
				GUI.Box(new Rect(Screen.width/2-400*TXscreenRatio, 250*screenRatio, 800*TXscreenRatio, 170*screenRatio), message9, "FacedBox");
				GUI.DrawTexture(new Rect(Screen.width/2-375*TXscreenRatio, 270*screenRatio, 128*TXscreenRatio, 128*screenRatio), JacobFace); 
			}

			if(messages==10)
			{
				GUI.Box(new Rect(Screen.width/2-400*TXscreenRatio, 250*screenRatio, 800*TXscreenRatio, 170*screenRatio), message10, "FacedBox");
				GUI.DrawTexture(new Rect(Screen.width/2-375*TXscreenRatio, 270*screenRatio, 128*TXscreenRatio, 128*screenRatio), AbeFace); 
			}

			if(messages==11)
			{
				GUI.Box(new Rect(Screen.width/2-400*TXscreenRatio, 250*screenRatio, 800*TXscreenRatio, 170*screenRatio), message11, "FacedBox");
				GUI.DrawTexture(new Rect(Screen.width/2-375*TXscreenRatio, 270*screenRatio, 128*TXscreenRatio, 128*screenRatio), JacobFace); 
			}

			if(messages==12)
			{
				GUI.Box(new Rect(Screen.width/2-400*TXscreenRatio, 250*screenRatio, 800*TXscreenRatio, 170*screenRatio), message12, "FacedBox");
				GUI.DrawTexture(new Rect(Screen.width/2-375*TXscreenRatio, 270*screenRatio, 128*TXscreenRatio, 128*screenRatio), AbeFace); 
			}

			if(messages==13)
			{
				GUI.Box(new Rect(Screen.width/2-400*TXscreenRatio, 250*screenRatio, 800*TXscreenRatio, 170*screenRatio), message13, "FacedBox");
				GUI.DrawTexture(new Rect(Screen.width/2-375*TXscreenRatio, 270*screenRatio, 128*TXscreenRatio, 128*screenRatio), AbeFace); 
			}

			if(messages==14)
			{
				GUI.Box(new Rect(Screen.width/2-400*TXscreenRatio, 250*screenRatio, 800*TXscreenRatio, 170*screenRatio), message14, "FacedBox");
				GUI.DrawTexture(new Rect(Screen.width/2-375*TXscreenRatio, 270*screenRatio, 128*TXscreenRatio, 128*screenRatio), AbeFace); 
			}

			if(messages==15)
			{
				GUI.Box(new Rect(Screen.width/2-400*TXscreenRatio, 250*screenRatio, 800*TXscreenRatio, 170*screenRatio), message15, "FacedBox");
				GUI.DrawTexture(new Rect(Screen.width/2-375*TXscreenRatio, 270*screenRatio, 128*TXscreenRatio, 128*screenRatio), AbeFace); 
			}

			if(messages==16)
			{
				GUI.Box(new Rect(Screen.width/2-400*TXscreenRatio, 250*screenRatio, 800*TXscreenRatio, 170*screenRatio), message16, "FacedBox");
				GUI.DrawTexture(new Rect(Screen.width/2-375*TXscreenRatio, 270*screenRatio, 128*TXscreenRatio, 128*screenRatio), AbeFace); 
			}

			// The prompts sit directly under the dialogue box, which ends at 420 reference units.
			if(showIns)
			{
				GUI.Box(new Rect(Screen.width/2-150*TXscreenRatio, 420*screenRatio, 300*TXscreenRatio, 80*screenRatio), "Press FIRE to continue"); 
				GUI.Box(new Rect(Screen.width/2-150*TXscreenRatio, 500*screenRatio, 300*TXscreenRatio, 80*screenRatio), "Press JUMP to skip"); 
			}
		}
	}
}
