using UnityEngine;

public class Checkpoint : MonoBehaviour {
//Guarda si el usuario está dentro del Checkpoint.
	private bool playerIn;
	public int checkpointNumber;

	// Use this for initialization
	void Start () {
	
		// playerIn is only set in OnTriggerStay, which runs after Start, so in practice this
		// clears the save flag.
		if (playerIn == true){
			SaveScript.Save = true;
		}
		else{
			SaveScript.Save = false;
		}
		
	}
	
	//cuando el player entra en contacto con el Checkpoint le pasa a la función la capacidad de generarse el Checkpoint y guarda su número.
	void OnTriggerEnter (Collider other){
		
		if (other.gameObject.tag == "Player"){
			SaveScript.Save = true;
			// The saved number is read on the next load, for example by the bridge rock at
			// checkpoint 3.
			PlayerPrefs.SetInt("Checkpoint", checkpointNumber);
		}
	
	}
	
	//Mientras el Player está sobre el checkpoint se marca si se jugador está sobre el checkpoint
	void OnTriggerStay (Collider other){
		
		if (other.gameObject.tag == "Player"){
			playerIn = true;
		}
	}
	
	//Cuando el Player ya no está sobre el checkpoint, pasa a la función que no se puede crear el checkpoint
	//se Destruye el objeto para optimizar recursos.
	void OnTriggerExit (Collider other){
		
		if (other.gameObject.tag == "Player"){
			SaveScript.Save = false;
			// Each checkpoint works once; leaving it removes the object for good.
			Destroy(gameObject);

		}

	}
	


}
