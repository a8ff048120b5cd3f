using UnityEngine;

/// <summary>
/// This uses the same pattern as DronBehaviour, but it wakes at once with no range limit. It counts
/// its death against the WormWater totals, not EnemyCount.
/// </summary>
public class DronBossBehaviour : MonoBehaviour {
	
	
	//Objeto que será el objetivo del enemigo
	private Transform target;
	
	//Variables de control
	private bool Activate;
	private bool sleeping;
	private bool moveLeft;
	private bool moveRight;
	
	//Guarda el valor de la posición de los puntos de cañon
	private GameObject Gun1;
	private GameObject Gun2;
	
	//Guarda la posición Y del dron que indica la altura que va a mantener
	private float heightPosition;
	
	//Control del tiempo de disparo y de las balas de un tiempo de disparo
	private float timeToShot;
	private float tripleShotTime;
	
	//Objeto donde guarda la información de la bala a disparar
	public GameObject DronBullet;
	
	//Indica el cañon que ha disparado en el turno anterior
	private int Cannon;
	
	//indica el número de vueltas que ha realizado el dron.
	private int Round;
	
	//Número de tiros que guarda
	private int shots;
	
	//textura que muestra la vida del dron
	public Texture2D DronLife100;
	public Texture2D DronLife0;
	
	//Vector de la posición de la pantalla
	private Vector3 pos;
	
	//Valor indicado en el valor de la vida (En Y: Para indicar que va a estar por encima)
	public float xOffset;
	public float yOffset;
	
	//Indicador de la explosión de muerte
	public GameObject DronExplosion;
	
	//Variable que indica si está muerto el enemigo e indica el sonido que tiene que realizar cuando se ejecute la explosión por 
	//su tiempo de vida
	private bool isDead;
	private AudioSource ExplosionSnd;
	
	//variable que indica si esta muerto y a restado el valor del contador de drones.
	private bool dieOnce;
	
	//Velocidad del movimiento del enemigo en X y velocidad del movimiento de rotación
	public  float dronRotationVelocity = 1f;
	public  float DronVelocity = 1f;
	
	public float DronHealth = 100;
	
	
	void Start () {
	
	
	// Layers 17 and 18, and 18 and 19, never collide from here on. This is a global physics
	// setting, not a per-object one.
	Physics.IgnoreLayerCollision(17, 18);
	Physics.IgnoreLayerCollision(18, 19);
		
		ExplosionSnd = GameObject.Find("ExplosionSound").GetComponent<AudioSource>();
		
		Activate = false;
		
		//Variables de movimiento en falsas
		
		sleeping = true;
		moveLeft = false;
		moveRight = false;
		
		target = GameObject.Find("Player").GetComponent<Transform>();
		
		Gun1 = transform.FindChild("Gun1").gameObject;
		Gun2 = transform.FindChild("Gun2").gameObject;
		
		heightPosition = transform.position.y;
		
		//Primera ronda
		timeToShot = 0;
		Cannon = 1;
		Round = 0;
		
	
		shots = 4;
		tripleShotTime = 0.2f;
	
		//Variable que indica que aún no ha restado el contador de drones.
		dieOnce = false;
	}
	

	void Update () {

	//Pintando la vida del enemigo
	
		 pos = Camera.main.WorldToScreenPoint(new Vector3(transform.position.x + xOffset, transform.position.y + yOffset, transform.position.z));
        pos.y = Screen.height - pos.y;
		
		//Comportamiento para empezar a moverse
		if (sleeping == true)
		{
		
			// Starts moving toward the side the player is on the first frame it runs.
			if(transform.position.x > target.position.x){
				Activate = true;
				moveLeft = true;
				sleeping = false;
				
			}
			
			
			else if(transform.position.x < target.position.x){
				Activate = true;
				moveRight = true;
				sleeping = false;
				
			}
		}
		
		
		//Activar las variables de Movimientos.
		if(Activate && DronHealth > 0)
		{
			{
			
			// Z is locked to 0 and height to the value at spawn.
			transform.position = new Vector3(transform.position.x, heightPosition, 0);
			if(moveLeft == true)
			{
			
			xOffset = -0.8f;
			
			transform.Translate(new Vector3(1, 0 , 0) * DronVelocity * Time.deltaTime);
				
			Quaternion newRotation = Quaternion.Euler(0, -180, 0);
                transform.rotation = Quaternion.Slerp( transform.rotation,
                          newRotation, dronRotationVelocity * Time.deltaTime);
			
			}
			
			if(moveRight == true)
			{
			
			xOffset = -0.6f;
			
			transform.Translate(new Vector3(1, 0, 0) * DronVelocity * Time.deltaTime);
				
			
			// This compares the raw quaternion y; below the threshold the rotation snaps to zero
			// so the slerp ends.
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
		
			}
		
		//Indicando Rondas y tiempos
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
		
		//Indicando los disparos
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
		
		else if	(Round >= 3)
			//Indicando lo que tiene que hacer en modo excepción
		{
				if (timeToShot > 0)
				{
					timeToShot -= Time.deltaTime;
				}
				
				else if (timeToShot <= 0)
				{
					// Leg 3 and later fire bursts of 4 shots 0.2 s apart, with a 0.8 s gap between
					// bursts.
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
				
		//Desactivando el sistema de Excepción y repitiendo el bucle
if (Round == 5){
		timeToShot = 0;
		tripleShotTime = 0.2f;
		shots = 4;
		Round = 0;
		
		}
		
	}
		//llegando cuando la vida es 0, el enemigo cae por la gravedad
		if (DronHealth <= 0){
		rigidbody.useGravity = true;
		
		//asegurandonos que solo resta una vez al número de drones que hay en pantalla cuando llega a vida 0 y no en varias ocasiones.
		if(!dieOnce){
		// The height splits the two groups of drones. At exactly y = 9 neither counter goes down
		// and dieOnce stays false.
		if (transform.position.y < 9){
		WormWater.dronMaxnumberFront--;
		dieOnce = true;
		}
			
		if (transform.position.y > 9){
		WormWater.dronMaxnumberBack--;
		dieOnce = true;
		}
		}
		
		isDead = true;
		}
}


void OnCollisionEnter(Collision col)
	{

		if (col.gameObject.tag == "Bullet")

		{
            // Damage values match the regular drone: 15 for bullets, 25 for explosions and 18 for
            // machine-gun hits.
            DronHealth -= 15;
		}
		
		//cuando a llegado a muerto por gravedad se destruye y genera el efecto de partículas.
		//Indica el sonido cuando explota.
		if (isDead){
		Instantiate(DronExplosion, transform.position, transform.rotation);
		ExplosionSnd.Play();	
		Destroy(gameObject);
		
		}
		
    }
	
	//Si toca el suelo que ha designado que pertenece a este grupo, dispara un swicth que invierte el movimiento.
	void OnTriggerEnter(Collider other)
	{
		{
		// Touching ground flips the direction but does not count as a leg.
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
		
		//Comprobación de daños.
		if(other.gameObject.tag == "Explosion")
		{
			DronHealth -= 25;
		}
		
		if (other.gameObject.tag == "MGBullet")
		{
            DronHealth -= 18;
		}
	}
	
	
	//Pintando la vida
	void OnGUI()
	{
		float proportionalWidth = (float)(Screen.width / 1200d);
		float proportionalHeight = (float)(Screen.height / 800d);
	
	//Si no está muerto. Pinta la vida del enemigo todavía.	
	if (DronHealth > 0){
		// Health is drawn at 0.5 px per point, so 100 health fills the 50 px frame.
		GUI.DrawTexture(new Rect(pos.x, pos.y, 50f * proportionalWidth, 6f * proportionalHeight), DronLife0, ScaleMode.StretchToFill, true, 10f);
        GUI.DrawTexture(new Rect(pos.x, pos.y, DronHealth * 0.5f * proportionalWidth, 6f * proportionalHeight), DronLife100, ScaleMode.StretchToFill, true, 10f);
		}
	}
}
