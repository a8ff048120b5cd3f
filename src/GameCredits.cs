/*
 * Scrolls ten credit strings from right to left across a box at the bottom of the screen, and
 * loops them. Update moves each shown label 100 layout units per second. When a label passes its
 * own threshold, Update turns on the next label and hides and resets the one before it. The tenth
 * label hands back to the first. OnGUI draws the background and every shown label at its current
 * offset, scaled from a 1200 by 800 layout to the screen.
 */
using UnityEngine;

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

	/// <summary>
	/// Flags for which labels OnGUI draws and Update scrolls; Start turns on only the first.
	/// </summary>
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

	/// <summary>
	/// Horizontal offsets of the labels inside the GUI group, in layout units; 500 is the start and
	/// reset value, just past the group's 480 width.
	/// </summary>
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

		// GameOver sets the time scale to 0; at 0, Time.deltaTime is 0 and no label would move.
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

		// Example: at 100 units per second, xPos1 falls from 500 below -60 after about 5.6
		// seconds. The test stays true every frame until xPos1 is reset, so these assignments
		// repeat with no further effect.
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

		// Wraps around to the first label, whose offset was already reset to 500 when the second
		// label passed -200.
		if (xPos10 < -1075)
		{
			showText9 = false;
			showText1 = true;
			xPos9 = 500;
		}
	}

	void OnGUI() {
		GUI.skin = CreditsSkin;

		// Dividing by a double keeps the fraction; for example, an 1800 by 1200 screen gives 1.5
		// for both ratios.
		float widthRatio = (float)(Screen.width/1200.0);              //Screen width against the 1200 of the layout
		float heightRatio = (float)(Screen.height/800.0);             //Screen height against the 800 of the layout

		int labelFontSize = (int)(30 * heightRatio);
		CreditsSkin.label.fontSize = labelFontSize;

		GUI.DrawTexture(new Rect(0,0,1200 * widthRatio, 800 * heightRatio), Background);

		GUI.Box (new Rect (350*widthRatio,725*heightRatio,500*widthRatio,75*heightRatio), " ");

		// The label rectangles below are relative to this group and are clipped to it, so text
		// outside the 480 by 80 area is hidden.
		GUI.BeginGroup(new Rect(360*widthRatio,710*heightRatio,480 * widthRatio, 80 * heightRatio));

		if (showText1)
			GUI.Label (new Rect(xPos1*widthRatio,0,500 * widthRatio, 100 * heightRatio),Story);

		if (showText2)
			GUI.Label (new Rect(xPos2*widthRatio,0,1000 * widthRatio, 100 * heightRatio),Game);

		if (showText3)
			GUI.Label (new Rect(xPos3*widthRatio,0,1000 * widthRatio, 100 * heightRatio),Programming);

		if (showText4)
			GUI.Label (new Rect(xPos4*widthRatio,0,1200 * widthRatio, 100 * heightRatio),Concept);

		if (showText5)
			GUI.Label (new Rect(xPos5*widthRatio,0,1000 * widthRatio, 100 * heightRatio),Level);

		if (showText6)
			GUI.Label (new Rect(xPos6*widthRatio,0,1000 * widthRatio, 100 * heightRatio),Art2D);

		if (showText7)
			GUI.Label (new Rect(xPos7*widthRatio,0,1500 * widthRatio, 100 * heightRatio),Art3D);

		if (showText8)
			GUI.Label (new Rect(xPos8*widthRatio,0,1000 * widthRatio, 100 * heightRatio),Sound);

		if (showText9) {
						GUI.Label (new Rect (xPos9 * widthRatio, 0, 500 * widthRatio, 100 * heightRatio), Music);
								// The logo sits 200 units to the right of the Music label and
								// scrolls with it.
								GUI.DrawTexture (new Rect ((xPos9 + 200) * widthRatio, 20 * heightRatio, 256 * widthRatio, 64 * heightRatio), NELogo);
			}

		if (showText10)
			GUI.Label (new Rect(xPos10*widthRatio,0,1400 * widthRatio, 100 * heightRatio),Advisers);

		GUI.EndGroup();
	}
}
