using UnityEngine;

/*
 * Self evident script.
 */
public class GameOver : MonoBehaviour {
    
    public GUISkin GOSkin;              //Skin for text 

	private float dieAnimTime;			// Time lag to show gameOver

    public static bool PlayerDie;       // Bool to start the GUI buttons for game over

    // Use this for initialization
    void Start() 
	{
        PlayerDie = false;  //Sets bool to false at the start
        Time.timeScale = 1; //Sets time scale to real time
		dieAnimTime = 1;
    }

    // Update is called once per frame if the player dies sets time scale to 0 and sets bool to true
    void Update() 
    {
		// Each frame at zero health a one-second countdown runs before the menu shows.
		if (Vida.vida <= 0) // This is so we write all the string and all the animations before showing gameover
		{
			dieAnimTime -= Time.deltaTime;

				if (dieAnimTime <= 0)  // If deathanim is over...
			{
				PlayerDie = true;
			 					// Time scale and gui buttons
				Time.timeScale = 0;
			}

		}

    }

    void OnGUI()
    {
        GUI.skin = GOSkin;            // Use the custom Skin
        // Change text size depending on screen size
        float widthRatio = (float)(Screen.width / 1200.0);              //Screen width against the 1200 of the layout
        float heightRatio = (float)(Screen.height / 800.0);             //Screen height against the 800 of the layout
        // Button text is 60 at 800 pixels high; the title label is twice that.
        int fontSize = (int)(60 * heightRatio);
        GOSkin.button.fontSize = fontSize;
        GOSkin.label.fontSize = fontSize * 2;

        if(PlayerDie)       // If player dies show text and buttons
        {
            // Retry back main menu buttons and game over text
            GUI.Label(new Rect(170 * widthRatio, 160 * heightRatio, 1100 * widthRatio, 210 * heightRatio), "Game Over");

            if (GUI.Button(new Rect(290 * widthRatio, 350 * heightRatio, 300 * widthRatio, 150 * heightRatio), "Retry"))
            {
                // Reloading runs Start again, which resets the static PlayerDie and timeScale.
                Application.LoadLevel("Level01");       // Level 01 reload
            }

            if (GUI.Button(new Rect(610 * widthRatio, 350 * heightRatio, 300 * widthRatio, 150 * heightRatio), "Menu"))
            {
                Application.LoadLevel("00.MainTitle");      // Back to main menu title
            }
        }
    }
}
