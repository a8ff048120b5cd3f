using UnityEngine;

/// <summary>
/// Enemy shot that plays the shared fire sound when it spawns, then flies straight for two seconds.
/// </summary>
public class DronBullets : MonoBehaviour {
	
	
	//Velocidad a la que va a ir la bala
	public float DronBulletsVelocity = 1f;
	
	//Variable de Control
	private float startTime;
	
	//Sonido de disparo
	private AudioSource ShootSnd;
	
	void Start () {
		//Guardamos el start time, buscamos el sonido en la escena y ejecutamos el sonido, necesario colocarlo en el código porque
		//las balas disparadas varían en k tiempo y no podemos colocar un audio fuente que tengamos definido en el editor
		//porqué no nos permitirá ejecutarlo para cada bala disparada. Ahora cada bala repite el sonido de disparo y desaparece junto a la bala o cuando entra en colisión con algún objeto.
		
		startTime = Time.time;
		// All drone bullets share one scene AudioSource, so each new shot restarts it.
		ShootSnd = GameObject.Find("DronShoot").GetComponent<AudioSource>();
		ShootSnd.Play();
		
	}
	
	void Update () {
		if (Time.time - startTime < 2)
			
			//Movimiento rectilíneo de la bala
			
			{
				// The -0.25 Z component makes the shot drift in local Z as it moves forward.
				transform.Translate(new Vector3(1f, 0f, -0.25f) * DronBulletsVelocity * Time.deltaTime);
			}
			
			//Destruye la bala pasado un tiempo sino ha colisionado con otro objeto.
			else
			{
			
				Destroy(gameObject);
			
			
			}
		
			
				
	}	
			
		//cuando entra en contacto con otra superficie se destruye y repite el proceso.	
	void OnCollisionEnter()
	{
		// Any collision at all destroys the bullet, with no tag check.
		Destroy(gameObject);
		
	}
	
	//Comprueba que entra en contacto con el trigger destruye la bala.
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "BulletEnd")
		{

		Destroy(gameObject);
		}
	}
}
