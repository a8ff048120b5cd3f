using UnityEngine;

public class Rock2Destroy : MonoBehaviour {
	

	void Start () {
		
	}
	
	//Destruye la roca cuando la roca Principal empieza a generar la tercera roca
	void Update () {

		// Removes piece two in the same frame that piece three spawns.
		if (Level1_BridgeRock.Health <= 100){
			Destroy(gameObject);
			}
	
	}
}
