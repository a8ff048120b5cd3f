using UnityEngine;

/// <summary>
/// This drone wakes when the player comes within 21 units on X, then patrols back and forth around
/// the player and fires.
/// </summary>
public class DronBehaviour : MonoBehaviour {
	
	//Objeto al que va a apuntar el drón es el jugador
	private Transform target;
	
	//Variables
	private bool Activate;
	private bool sleeping;
	private bool moveLeft;
	private bool moveRight;
	
	//Varaibles de los puntos de spawn de las balas.
	private GameObject Gun1;
	private GameObject Gun2;
	
	//Posición en Altura
	private float heightPosition;
	
	//Tiempo entre dispardos
	private float timeToShot;
	private float tripleShotTime;
	
	//Objeto a spawnear en la bala
	public GameObject DronBullet;
	
	//Cañón que disparará.
	private int Cannon;
	
	//Numero de vueltas
	private int Round;
	private int shots;
	
	//Texturas de la vida del enemigo
	public Texture2D DronLife100;
	public Texture2D DronLife0;
	
	//Posición de la textura
	private Vector3 pos;
	public float xOffset;
	public float yOffset;
	
	//Variable de la explosión y del sonido cuando la vida llega a 0
	public GameObject DronExplosion;
	private bool isDead;
	private AudioSource ExplosionSnd;
	
	//Velocidades del enemigo y su rotación, además de la salud del mismo.
	public  float dronRotationVelocity = 1f;
	public  float DronVelocity = 1f;
	public float DronHealth = 100;
	

	void Start () {
		ExplosionSnd = GameObject.Find("ExplosionSound").GetComponent<AudioSource>();
	
		//Indicamos que objeto va a ser el target al principio, inicializamos las variables de movimiento en falsas.
		//Usamos find porqué la posición con los prefabs no es fija en el mapa.
		Activate = false;
		sleeping = true;
		moveLeft = false;
		moveRight = false;
		
		target = GameObject.Find("Player").GetComponent<Transform>();
		
		//Indicamos los gameobject que tenemos como referencia que son los dos spawn de las balas
		Gun1 = transform.FindChild("Gun1").gameObject;
		Gun2 = transform.FindChild("Gun2").gameObject;
		
		//La posición del Enemigo en Y se mantendra, por tanto recordamos su posición en Y.
		heightPosition = transform.position.y;
		
		//Variables de tiempo y salvas
		timeToShot = 0;
		Cannon = 1;
		Round = 0;
		shots = 4;
		tripleShotTime = 0.2f;
		
		
	}
	
	void Update () {

		
		
		//Muestra las vidas del enemigo y su posición en coordenadas
		 pos = Camera.main.WorldToScreenPoint(new Vector3(transform.position.x + xOffset, transform.position.y + yOffset, transform.position.z));
        // Screen Y runs up from the bottom, but the GUI counts from the top, so the value is
        // flipped for OnGUI.
        pos.y = Screen.height - pos.y;
		
		
		//SI el dron no ha detectado aún al player comprobará la posición en X de ambos.

		if (sleeping == true)
		{
		
			// If the X positions are exactly equal, neither branch runs, so the drone stays asleep
			// that frame.
			if(transform.position.x > target.position.x){
				
				//Si se encuentra a menos de 21 metros a la izquierda del target lo activa y se mueve a la izquierda.
				if (transform.position.x - target.position.x < 21f){
					Activate = true;
					moveLeft = true;
					sleeping = false;
			}
			}
			
			
			if(transform.position.x < target.position.x){
				
				//Si se encuentra a menos de 21 metros a la derecha del target lo activa y se mueve a la derecha.
				if (target.position.x - transform.position.x < 21f){
					Activate = true;
					moveRight = true;
					sleeping = false;
			}
			}
		}
		
		
		//Si está activado se mueve a la misma altura (Sólo hay un moviemiento en X) e indica el movimiento a la izquierda o a la derecha
		if(Activate && DronHealth > 0)
		{
			// The Z position is forced to 0 and the height is locked to the height at spawn, so
			// movement stays on the X line.
			transform.position = new Vector3(transform.position.x, heightPosition, 0);
			if(moveLeft == true)
			{
			
			xOffset = -0.8f;
			
			// Translate is local, so after turning 180 degrees the same +X vector moves the drone
			// left.
			transform.Translate(new Vector3(1f, 0f, 0f) * DronVelocity * Time.deltaTime);
				
			Quaternion newRotation = Quaternion.Euler(0, -180, 0);
                transform.rotation = Quaternion.Slerp( transform.rotation,
                          newRotation, dronRotationVelocity * Time.deltaTime);
			
			}
			
			if(moveRight == true)
			{
			
			xOffset = -0.6f;
			
			transform.Translate(new Vector3(1f, 0f, 0f) * DronVelocity * Time.deltaTime);
				
			
			// This uses the raw quaternion y, not an angle; once it is below the threshold the
			// rotation snaps to zero to end the slerp.
			if(transform.rotation.y > 0.00001f)
			{
			Quaternion newRotation = Quaternion.Euler(0, 0, 0);
                transform.rotation = Quaternion.Slerp( transform.rotation,
                          newRotation, dronRotationVelocity * Time.deltaTime);
			}else{
			
				Quaternion newRotation = Quaternion.Euler(0, 0, 0);
                transform.rotation = newRotation;
			
			
			}
			
			}
		
		//Las comprobaciones de Ida y Vuelta de la bala. Unas comprobaciones necesarias porqué el enemigo siempre se va a mover de izquierda a derecha y viceversa.
		//Se para exactamente a la posición de 15 metros de distancia del target cuando detecta que el target está a su izquierda y ha salido de la pantalla.
		//es automático en los casos donde se encuentra el target a su derecha.
		// Aumenta los turnos según las vueltas que de y le indica cuando tiene que parar de moverse y cuando tiene a coger dirección hacia la derecha.
		if (transform.position.x <= target.position.x - 15 && moveRight == false){
			
			moveLeft = false;
			Round++;
			moveRight = true;
		}
		
		else if (transform.position.x >= target.position.x + 15 && moveLeft == false){
			
			moveRight = false;
			Round++;
		moveLeft = true;
		}
		
		//Sistema de habilidades diferentes. Estas son para cuando tan sólo dispara con una ronda de dos cañones.
		//comprueba el objeto desde donde tiene que disparar, con que cadencia temporal E indica el siguiente objeto a disparar
		if (Round < 3)
		{
			if (timeToShot > 0)
			{
				timeToShot -= Time.deltaTime;
			}
			
			else if (timeToShot <= 0)
			{
				
				if (Cannon == 1)
				{
				Instantiate(DronBullet, Gun1.transform.position, Gun1.transform.rotation);
				Cannon = 2;
				timeToShot = 0.7f;
				}
				
				else if(Cannon == 2)
				{
				Instantiate(DronBullet, Gun2.transform.position, Gun2.transform.rotation);
				Cannon = 1;
				timeToShot = 0.7f;
				}
				
				
			}
		}
		
		//Esta acción se desarrollará cuando el dron lleve tres idas y vueltas.
		//en el momento que detecte que llega a una salva especial de varios disparos lanzará 4 disparos alternando los cañones y después esperará
		//los 4 disparos se realizan con un intervalo que se comprueba con un reloj interno empezando por el cañon 1.
		else if	(Round >= 3)
		{
				if (timeToShot > 0)
				{
					timeToShot -= Time.deltaTime;
				}
				
				else if (timeToShot <= 0)
				{
					// From leg three onward it fires a burst of 4 shots spaced 0.2 s apart, then
					// waits 0.8 s.
					if (tripleShotTime > 0)
					{
						tripleShotTime -= Time.deltaTime;
					}
						else if (tripleShotTime <= 0)
				
								{
				
									if(shots > 0)
									{
										if (Cannon == 1)
										{
											Instantiate(DronBullet, Gun1.transform.position, Gun1.transform.rotation);
											Cannon = 2;
											tripleShotTime = 0.2f;
											shots--;
										}

										else if(Cannon == 2)
										{
											Instantiate(DronBullet, Gun2.transform.position, Gun2.transform.rotation);
											Cannon = 1;
											tripleShotTime = 0.2f;
											shots--;
										}
									}
								else if (shots <= 0)
								{
									timeToShot = 0.8f;
									shots = 4;
								}
								}
				
			}
		}
				
		// En el caso de que haya llegado a la ronda 5 desactiva la capacidad de habilidad del enemigo y comienza el bucle que se desarrollará en el siguiente movimiento. 			
if (Round == 5){
		// At five legs the pattern starts over with single shots; the counters are reset so the
		// first shot comes at once.
		timeToShot = 0;
		tripleShotTime = 0.2f;
		shots = 4;
		Round = 0;
		
		}
		
	}
	
		//En el momento que llega a 0 de salud el dron cae por la fuerza de la gravedad.
		if (DronHealth <= 0){
		// Once dead, movement stops and the drone falls; the next collision destroys it.
		rigidbody.useGravity = true;
		//Indica que ha muerto.
		isDead = true;
		}
}



/// <summary>
/// Any collision after death, not only with the ground, triggers the explosion and the kill count.
/// </summary>
void OnCollisionEnter(Collision col)
	{
		
		//En el caso que sufra daño debido a las balas disminuye su salud
		if (col.gameObject.tag == "Bullet")

		{
            // Bullets deal 15 damage, explosions 25 and machine-gun hits 18, so about 7 bullets
            // kill a drone with 100 health.
            DronHealth -= 15;
		}
		
		//Si ha muerto debido a la caída, el suelo hará que se destruya junto a sus efectos explosivos y reproducirá un sonido.
		//Aumenta el valor de enemigos destruidos para pasar el nivel.
		if (isDead){
		Instantiate(DronExplosion, transform.position, transform.rotation);
		ExplosionSnd.Play();	
		EnemyCount.DeadDrones++;
		Destroy(gameObject);
		}
		
    }
	
	//Comprueba que a colisionado con algún objeto que pertenezca a tener la etiqueta ground, si es así envía una señal de aviso para que un enemigo cambie de dirección.
	void OnTriggerEnter(Collider other)
	{
		{
		// Touching ground flips the direction; Round is not increased here.
		if(other.gameObject.tag == "ground")
		{
			if(moveLeft == true && moveRight == false){
				moveLeft = false;
				moveRight = true;
			}
			
			else if(moveLeft == false && moveRight == true){
				moveLeft = true;
				moveRight = false;
			}
		
		}
		
		
		}
		//Si este enemigo sufre daño por la explosión de un misil, pierde salud.
		if(other.gameObject.tag == "Explosion")
		{
			DronHealth -= 25;
		}
		
		//Si este enemigo sufre daño por la bala de la metralleta del jugador.
		if (other.gameObject.tag == "MGBullet")
		{
            DronHealth -= 18;
		}
	}
	
	
	
	//Dibuja la vida del enemigo.
	void OnGUI()
	{
		float proportionalWidth = (float)(Screen.width / 1200d);
		float proportionalHeight = (float)(Screen.height / 800d);
		
	if (DronHealth > 0){
		GUI.DrawTexture(new Rect(pos.x, pos.y, 50f * proportionalWidth, 6f * proportionalHeight), DronLife0, ScaleMode.StretchToFill, true, 10f);
        // The bar is 50 px wide at full health, so a drone at 100 health fills it. Health above
        // 100 draws past the frame.
        GUI.DrawTexture(new Rect(pos.x, pos.y, DronHealth * 0.5f * proportionalWidth, 6f * proportionalHeight), DronLife100, ScaleMode.StretchToFill, true, 10f);
		}
	}
}
