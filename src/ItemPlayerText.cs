using UnityEngine;

/*
 * Scaling text depending on item and a delay (showTime).
 */
public class ItemPlayerText : MonoBehaviour
{
	private TextMesh ItemText;									// Text component from object
	public int scaleVelocity = 1;								// How felt it scales
	public float showTime = 1.0f;								// Time to remove text
	
	private bool showItem;										// When the text has to disappear
	private int timeInt;										// Cast float to int for delay
	
//Initialize text
	void Start()
	{
		ItemText = GameObject.Find("ItemText").GetComponent<TextMesh>();
		ItemText.text = string.Empty;							// Empty text
		ItemText.fontSize = 1;									// Font size to 1 to start scaling
	}
	
	// Scale text and finding to end the string
	void Update () 
	{			
		// Growth and countdown pause unless timeScale is exactly 1, so the text freezes during
		// game over.
		if(showItem && Time.timeScale == 1)							// When pressed, fontSize it's scaled and the time to delete it's counted
		{
			// Grows per frame, so it depends on frame rate: at 60 fps with 1, it reaches about 61
			// in a second.
			ItemText.fontSize += scaleVelocity;
			showTime -= Time.deltaTime;
		}														
			
		// showTime stays at or below zero after expiring, so this reset runs every frame until the
		// next pickup.
		if(showTime <= 0)											// When the time passed is greater than the specified showTime, it should be removed
		{
			ItemText.text = string.Empty;							// Empty string (string to visible [nothin] )
			ItemText.fontSize = 1;									// back to 1
			showItem = false;										// and text show boolean to false again
		}
		
	}

	void OnTriggerEnter (Collider other)							// When player triggers an item
	{
		if (other.gameObject.tag == "H2O")
		{
			ItemText.color = Color.blue;
			ItemText.text = "Water up";
			// A new pickup restarts the one-second timer but keeps the current font size.
			showTime = 1.0f;
			showItem = true;
		}	
		
		if (other.gameObject.tag == "Health")
		{
			ItemText.color = Color.green;
			ItemText.text = "Health up";
			showTime = 1.0f;
			showItem = true;
		}
		
		if (other.gameObject.tag == "MachineGun")
		{
			ItemText.color = Color.yellow;
			ItemText.text = "Machine Gun";
			showTime = 1.0f;
			showItem = true;
		}
		
		if (other.gameObject.tag == "RocketLauncher")
		{
			ItemText.color = Color.red;
			// The leading spaces and newline lay the label out over two lines.
			ItemText.text = "  Rocket\nLauncher";
			showTime = 1.0f;
			showItem = true;
		}
	}
}
