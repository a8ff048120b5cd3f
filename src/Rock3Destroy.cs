using UnityEngine;

public class Rock3Destroy : MonoBehaviour {


	void Start () {
	
	}
	
	// Destruye la tercera roca cuando se destruye la Roca Principal
	void Update () {


		// Removes piece three when the shared health reaches zero.
		if (Level1_BridgeRock.Health <= 0){
			Destroy(gameObject);
			}
	}
}
