using UnityEngine;

public class Bullets : MonoBehaviour {
	
	
	
	//velocidad y Colliders
	public float bulletsVelocity = 1f;
	private float startTime;
	private Collider Player;
	
	//Asigna el tiempo y el collider de Player al principio
	void Start () {
		Player = GameObject.Find("Player").GetComponent<Collider>();
		
			startTime = Time.time;
		
			// Lets the player's own shots pass through the player's collider.
			Physics.IgnoreCollision(collider, Player);
		}
	

	void Update () {
		// Se mueve hacia enfrente a la velocidad multiplicada por el tiempo
			if (Time.time - startTime < 2)
			{
				transform.Translate(new Vector3(1f, 0f, 0f) * bulletsVelocity * Time.deltaTime);
			}
			else
			{
			
				Destroy(gameObject);
			
			
			}
		
			
				
	}	
			

	// Si colisiona con el Suelo o cualquier objeto del entorno, destruye la bala.
	void OnCollisionEnter(Collision col)
	{
		// Any collision other than the player removes the bullet.
		if(col.gameObject.tag != "Player")
		{
			Destroy(gameObject);
		}
	}
	
	//Si la bala entra en contacto con algún BulletEnd, lo destruye (Es el limite donde el final del juego le indica
	//a las balas que si pasan por algún trigger dejen de existir para reducir estrés al procesador
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "BulletEnd")
		{
		Destroy(gameObject);
		}
		if (other.gameObject.tag == "Worm")
		{
			Destroy(gameObject);
		}
	}
}
