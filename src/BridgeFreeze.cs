using UnityEngine;

public class BridgeFreeze : MonoBehaviour 
{
	public GameObject PlayerClip;

	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	void OnTriggerEnter(Collider other)
	{

		if (other.gameObject.tag == "Freeze")
		{
			// Reaching the Freeze trigger locks the bridge and removes PlayerClip.
			rigidbody.constraints = RigidbodyConstraints.FreezeAll;
			Destroy(PlayerClip);
		}

	}

	
}
