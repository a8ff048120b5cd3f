using UnityEngine;
 
public class menu : MonoBehaviour {
	public GUISkin MenuSkin;
	
	void Start () 
	{
		Screen.orientation = ScreenOrientation.LandscapeLeft;
	}
	
	void Update () 
	{
	}
	
	void OnGUI ()
	{ //Ocurre para cada evento de Layout y Repaint
		GUI.skin = MenuSkin;
		
		//Sacamos la relacion entre la resolucion en que hicimos el juego y la resolucion que actualmente esta usando el dispositivo
		float aspectx = (float)(Screen.width / 1200.0);
		float aspecty = (float)(Screen.height / 800.0);
		
		
		//Multiplicamos el aspect por el tama–o de la fuente
		// The 60-point design font scales with height, e.g. 400 tall gives 30.
		int tamFont = (int)(60.0f*aspecty);
		
		//Conseguimos el tama–o de fuente
		MenuSkin.button.fontSize = tamFont;
		
		//Botones principales
		if (GUI.Button (new Rect(450*aspectx,300*aspecty,300*aspectx,150*aspecty), "Play")){
			Application.LoadLevel("01.LoadScene");
		}
		if (GUI.Button (new Rect(450*aspectx,500*aspecty,300*aspectx,150*aspecty), "Exit")){
			Application.Quit();
		}
	}
} //Fin del script
