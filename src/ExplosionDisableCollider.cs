using UnityEngine;

/*
 * This Script disables box collider from enemies and others unting the countdown ends.
 */
public class ExplosionDisableCollider : MonoBehaviour 
{
	private float CountDown;					// CountDown variable

	// Use this for initialization
	void Start () {
		CountDown = 0.3f;
	}
	
	// Count and disable collier
	void Update () 
	{
		// The collider stays active for 0.3 s after spawn to register hits, then is disabled for
		// good.
		if (CountDown > 0)
		{
			CountDown -= Time.deltaTime;
		}
		else if(CountDown <= 0)
		{
			collider.enabled = false;
		}

	}
}
