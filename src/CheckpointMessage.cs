using UnityEngine;

public class CheckpointMessage : MonoBehaviour {
	
	//Cuadro que contiene el mensaje del Checkpoint
	public GUISkin CheckpointSkin;
	private bool showMessage;
	private float messageTime;
	

	void Start () {
		
		messageTime = 2;
		showMessage = false;
	}
	
	// Cuando se pasa por el trigger y el script Checkpoint indica que se ha generado un Checkpoint se activa el cuadro durante 2 segundos
	void Update () {
		
		// Save stays true while the player is inside, so the notice comes back every two seconds
		// until the player leaves.
		if (SaveScript.Save && messageTime > 0){

		showMessage = true;
		}
		
		if (showMessage){
		messageTime -= Time.deltaTime;
		}
		
		// Resetting to 2 makes the timer ready for the next checkpoint.
		if (messageTime < 0){
		showMessage = false;
		messageTime = 2;
		}
			
	}
	
	void OnGUI()
	{
		//Comprobamos con una resolución base de ancho 1200  y alto 800 el ratio de cambio
		float proportionalWidth = (float)(Screen.width / 1200d);
		float proportionalHeight = (float)(Screen.height / 800d);
		
		
		
		GUI.skin = CheckpointSkin;
		
		int newFontHeight = (int)(26 * proportionalHeight);
		// This writes to the shared skin asset every frame.
		CheckpointSkin.box.fontSize = newFontHeight;
		CheckpointSkin.box.padding.left = 4;
		//Imprime el cuadro en la parte superior central de la pantalla.
		if (showMessage){

		GUI.Box(new Rect(Screen.width/2f - 100 *  proportionalWidth, 30* proportionalHeight, 250f * proportionalWidth, 60f * proportionalHeight), "Checkpoint");
		}
	}
	
}
