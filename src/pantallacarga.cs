using UnityEngine;
 
/// <summary>
/// OnGUI also runs in the editor, so the layout can be previewed without playing.
/// </summary>
[ExecuteInEditMode]
public class pantallacarga : MonoBehaviour {
	public GUISkin MenuSkin;
	public Texture2D npartida;
	public Texture2D cpartida;
	public Texture2D volver;
	public Texture2D Background;

	bool showButtons1;
	bool showButtons2;
	
	void Start () 
	{
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		showButtons1 = true;
		showButtons2 = false;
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
		int tamFont = (int)(48.0f*aspecty);

		//Conseguimos el tama–o de fuente
		MenuSkin.button.fontSize = tamFont;
		MenuSkin.box.fontSize = tamFont;
		
		//Pintar fondo
		GUI.DrawTexture (new Rect(0,0,1200*aspectx,800*aspecty),Background);
		
		// Only one of the two panels is shown; each button switches between them.
		if (showButtons1) {
			
			//Botones principales
			if (GUI.Button (new Rect (400*aspectx, 250*aspecty, 400*aspectx, 150*aspecty), "New game")) {
				showButtons2 = true;
				showButtons1 = false;
			}
			
			if (GUI.Button (new Rect (400*aspectx, 410*aspecty, 400*aspectx, 150*aspecty), "Continue")) {
				// Loads the level without touching saved values, so the stored progress is used.
				Application.LoadLevel("Level01"); //Continuar la partida
			}
			
			if (GUI.Button(new Rect(400*aspectx,570*aspecty,400*aspectx,150*aspecty), "Back")){
				Application.LoadLevel("00.MainTitle"); //Retorno al menu principal
			}
		}
		
		if(showButtons2){
			GUI.Box (new Rect(175*aspectx,230*aspecty,850*aspectx,200*aspecty), "All progress data will be deleted. Are you sure? Press 'Yes' to start a new game.");
			
			// Overwrites every saved value a new game needs before loading the level.
			if(GUI.Button (new Rect (350*aspectx, 430*aspecty,250*aspectx,150*aspecty), "Yes")){
				//Inicializar primeras variables
				PlayerPrefs.SetFloat("vida", 100);
				PlayerPrefs.SetFloat("agua", 100);
				PlayerPrefs.SetString("actualWeapon","Gun");
				PlayerPrefs.SetInt("ammo", 0);

				// Start position of a new game; checkpoint 0 marks that none has been reached.
				PlayerPrefs.SetFloat("positionX", -12.17f);
				PlayerPrefs.SetFloat("positionY", -76.55f);
				PlayerPrefs.SetInt("Checkpoint", 0);

				//Init de la historia
				PlayerPrefs.SetInt("GameIntro", 0);

				Application.LoadLevel ("Level01"); //Reiniciar la partida

			}
			if(GUI.Button (new Rect (600*aspectx,430*aspecty,250*aspectx,150*aspecty), "No")){
				showButtons1 = true;
				showButtons2 = false; //Seguir en la menu
			}
		}
	}
} //Fin del script
