using UnityEngine;

public class DestroyMisilTrail : MonoBehaviour {
	
	// Si no se encuentran más particulas del objeto que lo contiene. Se destruye.
	void Update () {
		
		// Removes the trail once all of its particles have died out.
		if (particleSystem != null)
    	{
        	if(particleSystem.particleCount == 0)
        	{
        	Destroy(gameObject);
        	}
		}
	}
}
