using UnityEngine;

public class wormDestroy : MonoBehaviour
{
		
		// Use this for initialization
		void Start ()
		{
				
		}
	
		// Update is called once per frame
		void Update ()
		{
				// Removed once the static wormDie flag from wormHeadDetectDestroy is set.
				if (wormHeadDetectDestroy.wormDie) {
						Destroy (gameObject);
				}
		}
}
