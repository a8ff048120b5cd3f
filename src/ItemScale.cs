/*
 * Animates a pickup's scale and lifetime. It starts at 0.1, begins growing toward 5.5 after one
 * second, then pulses between roughly 4.65 and 4.95 until it is destroyed 11 seconds after Start.
 * The flags big, small and firstScale choose which Lerp target and speed apply each frame.
 */
using UnityEngine;

public class ItemScale : MonoBehaviour {

	float StartScale = 0.1f;
	
	float EndScale = 5.5f;
	
	float MiddleScale = 4f;
	
	float finalScaleVelocity;
	bool big, small, firstScale;
	
	public float ItemScaleVelocity = 1f;
	float InitialScaleVelocity = 2f;
	
	float LifeTime=11f;

	// Use this for initialization
	void Start () 
	{
		firstScale=false;
		transform.localScale=new Vector3(StartScale, StartScale,1);
		big=false;
		small=false;
		// Used for the last three seconds, when the pulse runs three times faster.
		finalScaleVelocity=ItemScaleVelocity*3;
	}
	
	// Update is called once per frame
	void Update () 
	{
		LifeTime-=Time.deltaTime;
		
		if(LifeTime<10&&!big&&!small)
		{
			firstScale=true;
			big=true;
		}
		
		if(LifeTime<3)
		{
			ItemScaleVelocity=finalScaleVelocity;
		}
		
		if(LifeTime<=0)
		{
			Destroy(gameObject);
		}
		
		if(firstScale==true&&big==true)
		{
			// Lerp with rate times deltaTime closes a fixed share of the remaining gap each frame.
			// The first growth uses the faster rate of 2.
			transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(EndScale, EndScale, 1.0f), InitialScaleVelocity * Time.deltaTime);
			
		}		
		
		if(big==true&&firstScale==false)
		{
			transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(EndScale, EndScale, 1.0f), ItemScaleVelocity * Time.deltaTime);	
		}
		
		
		if(small==true&&big==false&&firstScale==false)
		{
			transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(MiddleScale, MiddleScale, 1.0f), ItemScaleVelocity * Time.deltaTime);
			
		}
		
		if(small==false)
		{
			// Reaching 4.95 turns the scale toward 4. Dropping to 4.65 turns it back toward 5.5,
			// which produces the pulse.
			if( transform.localScale.x >= 4.95f)
			{
				firstScale=false;
				big=false;
				small=true;
			}
		}
		
		if(firstScale==false&&small==true)
		{
			if(transform.localScale.x <= 4.65f)
			{
				big=true;
				small=false;
			}
		}
	}
}
