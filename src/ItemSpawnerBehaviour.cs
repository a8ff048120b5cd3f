/*
 * Drops an item capsule near the followed target at intervals while the player is outside. A
 * countdown runs, 40–60 seconds the first time and 20–40 afterwards, and the spawner's X tracks
 * the target during it. Between four and one seconds before the drop, OnGUI shows a message box
 * with a face texture. At zero the capsule is placed 7–15 units to the right of the target, or to
 * the left while the spawner overlaps an ItemClip-tagged trigger. Being inside freezes the
 * countdown and hides the message.
 */
using UnityEngine;

public class ItemSpawnerBehaviour : MonoBehaviour 
{
	public GUISkin ItemSkin;
	public Transform TargetToFollow;
	float XPosition;
	float timeBetweenSpawns;
	public GameObject ItemCapsule_GO;
	bool showMessage;
	public string ItemMessage;
	public Texture2D AbeFace;
	GUIStyle FacedBoxStyle;
	string LorR;

	// Use this for initialization
	void Start ()
	{
		showMessage=false;
		timeBetweenSpawns=Random.Range (40f,60f);
		LorR="right";
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(PlayerOnInterior.PlayerInside==false)
		{
			if(timeBetweenSpawns>0)
			{
				timeBetweenSpawns-= Time.deltaTime;
				XPosition=TargetToFollow.position.x;
				// Z is forced to 0 while following. At the drop, the current Z is kept.
				this.transform.position=new Vector3(XPosition, transform.position.y,0);
			}
			
			if(timeBetweenSpawns < 4)
			{
				showMessage = true;
			}
			
			if(timeBetweenSpawns <1)
			{
				showMessage = false;
			}
			
			if(timeBetweenSpawns <= 0)
			{
				float dist=Random.Range (7f,15f);
				// LorR only ever holds "right" or "left", set by the ItemClip trigger callbacks
				// below.
				if(LorR=="right")
				{
					XPosition=TargetToFollow.position.x+dist;
				}
				else if(LorR=="left")
				{
					XPosition=TargetToFollow.position.x-dist;
				}
			
				transform.position=new Vector3(XPosition, transform.position.y, transform.position.z);
				Instantiate (ItemCapsule_GO, transform.position,transform.rotation);
				timeBetweenSpawns=Random.Range (20f,40f);
			}
		}
		
		else
		{
			showMessage=false;
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag=="ItemClip")
		{
			LorR="left";
		}
	}
	
	void OnTriggerStay(Collider other)
	{
		if(other.gameObject.tag=="ItemClip")
		{
			LorR="left";
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		if(other.gameObject.tag=="ItemClip")
		{
			LorR="right";
		}	
	}
	
	void OnGUI()
	{
		// Layout is written for a 1200x800 screen and scaled by these ratios. For example, at
		// 1920x1080 ResX is 1.6 and ResY is 1.35, so the box becomes 880 by about 202 pixels.
		float ResX = Screen.width / 1200.0f;
		float ResY = Screen.height / 800.0f;
		//set the GUISkin that defines the default custom style 
		GUI.skin = ItemSkin;
		// GUIStyle is a reference type, so these size changes are written into the skin's shared
		// FacedBox style.
		FacedBoxStyle=GUI.skin.GetStyle("FacedBox");

		//Font Sizes
		int FontSizeDialogBox = (int)(25 * ResY);
		int DialogPaddingLeft= (int)(180 * ResY);
		int DialogPaddingRight= (int)(20 * ResY);

		FacedBoxStyle.fontSize = FontSizeDialogBox;
		FacedBoxStyle.padding.left = DialogPaddingLeft;
		FacedBoxStyle.padding.right= DialogPaddingRight;
		
		// The message is not shown while the game is paused with timeScale 0.
		if(showMessage==true && Time.timeScale>0)
		{
			GUI.BeginGroup(new Rect(Screen.width/2-((275) * ResX),650 * ResY,550 * ResX,150 * ResY));
			GUI.Box(new Rect(0,0,550 * ResX,150 * ResY),ItemMessage,"FacedBox");
			GUI.DrawTexture(new Rect(14 * ResX, 11 * ResY, 128 * ResX, 128 * ResY), AbeFace);
			GUI.EndGroup();
		}
	}
	
	
}
