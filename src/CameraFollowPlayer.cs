using UnityEngine;

/// <summary>
/// Follows the player on X only. Y follows a set of limits that depend on the camera's X, and Z
/// stays fixed.
/// </summary>
public class CameraFollowPlayer : MonoBehaviour {
	
	public Transform PlayerXPosition;
	private PlayerMoveCameraPosY cameraScript;
	public Transform L1_Platform_Intro;
	
	private float XPosition;
	private float YPos;
	private float ZPos;
	
	
	
	
	void Awake () {
		//Que la posicion de la camara respete en todo momento su posición en Y y en Z.

		
		YPos = transform.position.y;
		ZPos = transform.position.z;
	
}
	// Busca el objeto con el script de movimiento en Y
	void Start () {
		cameraScript = GameObject.Find("Player").GetComponent<PlayerMoveCameraPosY>();
		}
		

	void Update () {

		//Si Estamos en el Intro y las plataformas que caen aún no han caido. Continua la posición en Y respecto de ellos.
		if (L1_Intro.OnIntro == true){
			if( L1_Platform_Intro != null){
		// During the intro the height tracks the falling platform, 4.2 units above it, until that
		// platform is destroyed.
		YPos = L1_Platform_Intro.position.y + 4.2f;
			}
		}

		
		// SI la camara se mueve hacia arriba
		if (cameraScript.camUp())
		{
			
			// Rises at 5 units per second and snaps to 4.2 at the top.
			if (YPos < 4.2f){
			YPos += 5f * Time.deltaTime;
			}
			else{
			YPos = 4.2f;
			}
		}
		
		//Si la camara se mueve hacia abajo. Realiza diferentes movimientos de la camara según tramos en los que se encuentre.
		if (cameraScript.camDown())
		{
			
			
			if (transform.position.x < 702){
			if (YPos > -9.21f){
			YPos -= 5f * Time.deltaTime;
			}
			else{
			YPos = -9.21f;}
			}
			
			// Between X 702 and 753 the floor rises along a slope. At X = 753, -9.21 + 51 * 0.0914
			// gives about -4.55, which meets the limit used past 753.
			if (transform.position.x >= 702){
			if (transform.position.x <= 753){
			
			if (transform.position.y <= -4.55f){
			YPos = -9.21f + (transform.position.x - 702) *  0.09137255f;
			
			}
			
			if (transform.position.y > -4.55f){
				
				
			YPos -= 5f * Time.deltaTime;
			}
			
			}
			}
			
			// Past X 753 the camera cannot go lower than -4.55.
			if (transform.position.x > 753)
			{
			if (YPos > -4.55f){
				
				
			YPos -= 5f * Time.deltaTime;
			
			}
			else
			{
			YPos = -4.55f;}
			}
	
		}
		
		
		//Aumenta el valor del XPosition y actualiza la posición de la camara respecto del Player
		XPosition = PlayerXPosition.transform.position.x;
		
		transform.position = new Vector3(XPosition, YPos, ZPos);
	}
}
