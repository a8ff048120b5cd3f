/*
 * Ends the level when WormWater.wormWater drops to 0 or below: Update sets
 * LevelComplete.LevelCompleted, freezes time and raises win. OnGUI then shows one of three panels,
 * chosen by the showMessage flags, of which exactly one is true at a time. The panels are the win
 * box with Retry and Menu, the retry choices, and a confirmation before wiping progress. Every
 * path that loads a scene clears LevelCompleted first.
 */
using UnityEngine;

public class Level01Win : MonoBehaviour {

	private bool win;

	public GUISkin winSkin;

	private bool showMessage1;
	private bool showMessage2;
	private bool showMessage3;

	void Start () 
	{
		win = false;
		showMessage1 = true;
		showMessage2 = false;
		showMessage3 = false;
	}

	void Update () 
	{
		// Checked every frame, so time stays frozen for as long as the worm's water is not above
		// 0.
		if(WormWater.wormWater <= 0)
		{
			LevelComplete.LevelCompleted = true;
			win = true;
			Time.timeScale = 0;
		}
	}

	void OnGUI()
	{
		GUI.skin = winSkin;
		
		float TXscreenRatio; 
		float screenRatio;
		
		TXscreenRatio = (float) Screen.width / 1200;
		screenRatio = (float) Screen.height / 800;
		
		int txtSz = (int) (30 * screenRatio);
		
		winSkin.button.fontSize = txtSz;
		winSkin.box.fontSize = txtSz;

		if(win)
		{
			if(showMessage1)
			{
				GUI.Box(new Rect(Screen.width/2-375*TXscreenRatio, 300*screenRatio, 750*TXscreenRatio, 120*screenRatio),
				        "Congratulations! you finished the demo. You win!!!"); 
				
				// GUI.Button returns true only in the OnGUI pass that handles the click, so each
				// click changes the panel once.
				if(GUI.Button(new Rect(400*TXscreenRatio, 420*screenRatio, 200*TXscreenRatio, 150*screenRatio), "Retry"))
				{
					showMessage2 = true;
					showMessage1 = false;
				}
				
				if(GUI.Button(new Rect(600*TXscreenRatio, 420*screenRatio, 200*TXscreenRatio, 150*screenRatio), "Menu"))
				{
					LevelComplete.LevelCompleted = false;
					Application.LoadLevel("00.MainTitle");
				}
			} 


			if(showMessage2)
			{
				
				if(GUI.Button(new Rect(200*TXscreenRatio, 300*screenRatio, 400*TXscreenRatio, 150*screenRatio), "Start new game")) 
				{
					showMessage3 = true;
					showMessage2 = false;
				}
				
				// Reloads Level01 without changing the saved prefs.
				if(GUI.Button(new Rect(600*TXscreenRatio, 300*screenRatio, 400*TXscreenRatio, 150*screenRatio), "Continue from last checkpoint"))
				{
					LevelComplete.LevelCompleted = false;
					Application.LoadLevel("Level01");
				}
				
				if(GUI.Button(new Rect(500*TXscreenRatio, 450*screenRatio, 200*TXscreenRatio, 150*screenRatio), "Back"))
				{
					showMessage1 = true;
					showMessage2 = false;
				}
			}
			
			if(showMessage3)
			{
				GUI.Box(new Rect(200*TXscreenRatio, 200*screenRatio, 800*TXscreenRatio, 200*screenRatio),
				        "All progress data will be deleted. Are you sure?"); 
				if(GUI.Button(new Rect(350*TXscreenRatio, 400*screenRatio, 250*TXscreenRatio, 150*screenRatio), "Yes"))
				{
					// Overwrites the saved values with a new game's before reloading the level, so
					// it starts again in the elevator with no checkpoint.
					PlayerPrefs.SetFloat("vida", 100);
					PlayerPrefs.SetFloat("agua", 100);
					PlayerPrefs.SetString("actualWeapon", "Gun");
					PlayerPrefs.SetInt("ammo", 0);
					PlayerPrefs.SetFloat("positionX", -12.17f);
					PlayerPrefs.SetFloat("positionY", -76.55f);
					PlayerPrefs.SetInt("Checkpoint", 0);
					PlayerPrefs.SetInt("GameIntro", 0);
					LevelComplete.LevelCompleted = false;
					Application.LoadLevel("Level01");
				}
				
				// Goes back to the retry choices without changing any saved data.
				if(GUI.Button(new Rect(600*TXscreenRatio, 400*screenRatio, 250*TXscreenRatio, 150*screenRatio), "No"))
				{
					showMessage2 = true;
					showMessage3 = false;
				}
			}
		}
	}
}
