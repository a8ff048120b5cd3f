/*
 * Plays a start-of-level intro only on a fresh run, when the Checkpoint and GameIntro prefs are
 * both 0. During the intro, Update lifts BunkerPlatform toward y = 0 with the player parented to
 * it, runs the elevator sound and steps through four timed messages that OnGUI draws. The static
 * OnIntro flag is cleared when the player leaves this object's trigger. That exit also stores
 * GameIntro = 1 and a saved position of 0, 0, so later loads skip the intro. Outside the intro,
 * Update shows the full bunker scenery and starts the music while time is running.
 */
using UnityEngine;

public class L1_Intro : MonoBehaviour 
{
	public GameObject BunkerFull;
	public GameObject BunkerHalf;
	public GameObject GroundFront;
	public GameObject GroundBack;
	public GameObject BunkerPlatform;
	public GameObject Player;
	private int checkNumb;
	private float movY;
	private float messageTime;
	private bool showMessages;
	
	/// <summary>
	/// Static so other scripts can read whether the intro is running; it is set in Start and
	/// cleared in OnTriggerExit.
	/// </summary>
	public static bool OnIntro;
	
	private string message1 = "Jacob? Can you hear me? Ok, it seems the communication system works just fine.";
	private string message2 = "Just a quick advice before you go out there. As you know, weather is really " +
		"hot, so as you approach to the surface, you already started dehydrating.";
	private string message3 = "Keep an eye on your water tanks. There's no natural water on the surface, " +
		"but we hope you'll be able to find other sources.";
	private string message4 = "Move as fast as you can, we are running out of time. Good luck.";
	
	private Vector3 movement;
	
	public AudioSource Music;
	public AudioSource ElevatorSnd;
	
	public GUISkin IntroSkin;
	private GUIStyle FacedBoxStyle;
	public Texture2D AbeFace;
	private int messages;
	private int GameIntro;

	void Start () 
	{
		// The intro plays only when both the Checkpoint and the GameIntro prefs are 0.
		checkNumb = PlayerPrefs.GetInt("Checkpoint");
		GameIntro = PlayerPrefs.GetInt("GameIntro");
		messageTime = 0;

		if(checkNumb==0 && GameIntro==0)
		{
			OnIntro = true;
			messageTime = 0;
			showMessages = true;
		}
		else
		{
			OnIntro = false;
			showMessages = false;
			BunkerFull.SetActive(true);
			GroundFront.SetActive(true);
			BunkerHalf.SetActive(false);
			// Without the intro, the platform is placed at its top height directly, and z is also
			// forced to 0.
			BunkerPlatform.transform.position = new Vector3(BunkerPlatform.transform.position.x, 0, 0);
		}
	}

	void Update () 
	{
		if(OnIntro)
		{
			// The elevator sound is started whenever it is not playing and the platform is still
			// below its top.
			if(!ElevatorSnd.isPlaying)
			{
				if(BunkerPlatform.transform.position.y < 0)
				{
					ElevatorSnd.Play();
				}
			}

			// Uses scaled time, so the message clock stops while the game is frozen.
			messageTime+=Time.deltaTime;

			// Message windows in seconds: 1 to 7, 7 to 13, 13 to 20 and 20 to 26. Before 1 second
			// messages is still 0, so nothing is drawn, and from 26 on the messages stay hidden,
			// since only Start sets showMessages to true.
			if(messageTime >= 1 && messageTime <7)
			{
				messages = 1;
			}

			if(messageTime >= 7 && messageTime <13)
			{
				messages = 2;
			}

			if(messageTime >= 13 && messageTime <20)
			{
				messages = 3;
			}

			if(messageTime >= 20 && messageTime <26)
			{
				messages = 4;
			}

			if(messageTime >= 26)
			{
				messages = 0;
				showMessages = false;
			}

			// The intro scenery is set again every frame while OnIntro is true.
			BunkerFull.SetActive(false);
			GroundFront.SetActive(false);
			BunkerHalf.SetActive(true);
			GroundBack.SetActive(true);

			if(BunkerPlatform.transform.position.y < 0)
			{
				movY = 1;
				movement = new Vector3(0, movY, 0);
				// Rises 2.9 units per second, so a platform starting at y = -29 would reach the
				// top in about 10 seconds.
				movement *= (Time.deltaTime*2.9f);
				BunkerPlatform.transform.position += movement;

				// Parenting makes the player ride along with the platform.
				Player.transform.parent = BunkerPlatform.transform;
			}

			else if(BunkerPlatform.transform.position.y >= 0)
			{
				// Clamps any overshoot back to exactly 0 and releases the player.
				BunkerPlatform.transform.position = new Vector3(BunkerPlatform.transform.position.x, 0, 0);
				Player.transform.parent = null;
			}

		}

		else
		{
			ElevatorSnd.Stop();
			// Music is only started while time runs, so it does not start during a freeze from
			// another script.
			if(Time.timeScale>0)
			{
				if(!Music.isPlaying)
				{
					Music.Play();
				}
			}

			BunkerFull.SetActive(true);
			GroundFront.SetActive(true);
			BunkerHalf.SetActive(false);
			GroundBack.SetActive(false);
		}
	}

	void OnTriggerExit (Collider other)
	{
		// Only a Player-tagged collider ends the intro, and GameIntro = 1 makes Start skip it on
		// the next load.
		if(other.gameObject.tag == "Player")
		{
			OnIntro = false;
			PlayerPrefs.SetInt("GameIntro", 1);
			PlayerPrefs.SetFloat("positionX", 0);
			PlayerPrefs.SetFloat("positionY", 0);
		}
	}

	void OnGUI()
	{
		float TXscreenRatio; 
		float screenRatio;
		TXscreenRatio = (float) Screen.width / 1200;
		screenRatio = (float) Screen.height / 800;
		
		GUI.skin = IntroSkin;
		FacedBoxStyle = GUI.skin.GetStyle("FacedBox");
		
		int txtSz = (int) (25 * screenRatio);
		
		int paddingLeft = (int) (180 * screenRatio); 
		int paddingRight = (int) (20 * screenRatio);
		
		FacedBoxStyle.fontSize = txtSz;
		IntroSkin.box.fontSize = txtSz;
		
		FacedBoxStyle.padding.left = paddingLeft; 
		FacedBoxStyle.padding.right = paddingRight;

		// Messages are hidden while timeScale is 0, for example during a paused dialogue.
		if(showMessages && Time.timeScale>0)
		{
			if(messages == 1)
			{
				GUI.Box(new Rect(Screen.width/2-400*TXscreenRatio, 250*screenRatio, 800*TXscreenRatio, 170*screenRatio), message1, "FacedBox");
				GUI.DrawTexture(new Rect(Screen.width/2-375*TXscreenRatio, 270*screenRatio, 128*TXscreenRatio, 128*screenRatio), AbeFace); 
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
		}
	}
}
