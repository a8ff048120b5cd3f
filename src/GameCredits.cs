using UnityEngine;

/// <summary>
/// Ten labels scroll right to left at 100 units per second in a 1200x800 layout. Each label starts
/// the next, and the last starts the first again.
/// </summary>
public class GameCredits : MonoBehaviour {

	public GUISkin CreditsSkin;

	public string Story;

	public string Game;

	public string Programming;

	public string Concept;

	public string Level;

	public string Art2D;

	public string Art3D;

	public string Sound;

	public string Advisers;
	
	public string Music;

	bool showText1;
	bool showText2;
	bool showText3;
	bool showText4;
	bool showText5;
	bool showText6;
	bool showText7;
	bool showText8;
	bool showText9;
	bool showText10;

	float xPos1;
	float xPos2;
	float xPos3;
	float xPos4;
	float xPos5;
	float xPos6;
	float xPos7;
	float xPos8;
	float xPos9;
	float xPos10;

	public Texture2D NELogo;

	private GUIStyle CreditsLabelStyle;

	public Texture2D Background;

	// Use this for initialization
	void Start () 
	{
		// 500 is just past the right edge of the 480-wide clipping group.
		xPos1 = 500;
		xPos2 = 500;
		xPos3 = 500;
		xPos4 = 500;
		xPos5 = 500;
		xPos6 = 500;
		xPos7 = 500;
		xPos8 = 500;
		xPos9 = 500;
		xPos10 = 500;

		// Scrolling uses deltaTime, which stays zero if timeScale was left at 0.
		Time.timeScale = 1;

		showText1 = true;
		showText2 = false;
		showText3 = false;
		showText4 = false;
		showText5 = false;
		showText6 = false;
		showText7 = false;
		showText8 = false;
		showText9 = false;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (showText1)
			xPos1 -= Time.deltaTime * 100;

		// Passing its threshold starts the next label and hides and rewinds the previous one. From
		// 500 to -60 takes 5.6 s.
		if (xPos1 < -60)
		{
			showText10 = false;
			showText2 = true;
			xPos10 = 500;
		}


		if (showText2)
			xPos2 -= Time.deltaTime * 100;

		if (xPos2 < -200)
		{
			showText1 = false;
			showText3 = true;
			xPos1 = 500;
		}


		if (showText3)
			xPos3 -= Time.deltaTime * 100;

		if (xPos3 < -200)
		{
			showText2 = false;
			showText4 = true;
			xPos2 = 500;
		}


		if (showText4)
			xPos4 -= Time.deltaTime * 100;

		// Thresholds grow with label length so each one clears before being hidden, e.g. -525 for
		// Concept.
		if (xPos4 < -525)
		{
			showText3 = false;
			showText5 = true;
			xPos3 = 500;
		}


		if (showText5)
			xPos5 -= Time.deltaTime * 100;

		if (xPos5 < -515)
		{
			showText4 = false;
			showText6 = true;
			xPos4 = 500;
		}


		if (showText6)
			xPos6 -= Time.deltaTime * 100;

		if (xPos6 < -400)
		{
			showText5 = false;
			showText7 = true;
			xPos5 = 500;
		}


		if (showText7)
			xPos7 -= Time.deltaTime * 100;

		if (xPos7 < -650)
		{
			showText6 = false;
			showText8 = true;
			xPos6 = 500;
		}


		if (showText8)
			xPos8 -= Time.deltaTime * 100;

		if (xPos8 < -415)
		{
			showText7 = false;
			showText9 = true;
			xPos7 = 500;
		}


		if (showText9)
			xPos9 -= Time.deltaTime * 100;

		if (xPos9 < -225)
		{
			showText8 = false;
			showText10 = true;
			xPos8 = 500;
		}


		if (showText10)
			xPos10 -= Time.deltaTime * 100;

		// After the tenth label the cycle returns to the first, so the credits loop forever.
		if (xPos10 < -1075)
		{
			showText9 = false;
			showText1 = true;
			xPos9 = 500;
		}
	}

	void OnGUI() {
		GUI.skin = CreditsSkin;

		// Scale factors against a 1200x800 reference, e.g. 1920 wide gives 1.6.
		float screenWidth = (float)(Screen.width/1200.0);              //Gets the screen width and converts to a float
		float screenHeight = (float)(Screen.height/800.0);             //Gets the screen height and converts to a float

		// Font size 30 at 800 pixels high; 1080 high gives 40.
		int labelFontSize = (int)(30 * screenHeight);
		CreditsSkin.label.fontSize = labelFontSize;

		GUI.DrawTexture(new Rect(0,0,1200 * screenWidth, 800 * screenHeight), Background);

		GUI.Box (new Rect (350*screenWidth,725*screenHeight,500*screenWidth,75*screenHeight), " ");

		// The group clips labels to a 480x80 area, and positions inside it are relative to the
		// group.
		GUI.BeginGroup(new Rect(360*screenWidth,710*screenHeight,480 * screenWidth, 80 * screenHeight));

		if (showText1)
			GUI.Label (new Rect(xPos1*screenWidth,0,500 * screenWidth, 100 * screenHeight),Story);

		if (showText2)
			GUI.Label (new Rect(xPos2*screenWidth,0,1000 * screenWidth, 100 * screenHeight),Game);

		if (showText3)
			GUI.Label (new Rect(xPos3*screenWidth,0,1000 * screenWidth, 100 * screenHeight),Programming);

		if (showText4)
			GUI.Label (new Rect(xPos4*screenWidth,0,1200 * screenWidth, 100 * screenHeight),Concept);

		if (showText5)
			GUI.Label (new Rect(xPos5*screenWidth,0,1000 * screenWidth, 100 * screenHeight),Level);

		if (showText6)
			GUI.Label (new Rect(xPos6*screenWidth,0,1000 * screenWidth, 100 * screenHeight),Art2D);

		if (showText7)
			GUI.Label (new Rect(xPos7*screenWidth,0,1500 * screenWidth, 100 * screenHeight),Art3D);

		if (showText8)
			GUI.Label (new Rect(xPos8*screenWidth,0,1000 * screenWidth, 100 * screenHeight),Sound);

		if (showText9) {
						GUI.Label (new Rect (xPos9 * screenWidth, 0, 500 * screenWidth, 100 * screenHeight), Music);
								// The logo scrolls with the music label, 200 units to its right.
								GUI.DrawTexture (new Rect ((xPos9 + 200) * screenWidth, 20 * screenHeight, 256 * screenWidth, 64 * screenHeight), NELogo);
			}

		if (showText10)
			GUI.Label (new Rect(xPos10*screenWidth,0,1400 * screenWidth, 100 * screenHeight),Advisers);

		GUI.EndGroup();
	}
}
