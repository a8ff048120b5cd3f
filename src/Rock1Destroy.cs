using UnityEngine;

public class Rock1Destroy : MonoBehaviour {
	
	

	void Start () {
	
	}
	
	//Actualiza la roca que va a ser destruida en el momento donde se genera la segunda roca
	void Update () {
		
		// Removes piece one in the same frame that the main rock spawns piece two.
		if (Level1_BridgeRock.Health <= 200){
			
			Destroy(gameObject);
			}
			
	}
}
