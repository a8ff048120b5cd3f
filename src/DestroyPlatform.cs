using UnityEngine;

public class DestroyPlatform : MonoBehaviour {

    //Contiene las partículas explosivas
	public GameObject destroySmoke;
	

	void Start () {
	
	}
	

	void Update () {
	
	}
	
	
	//Si colisiona con un gusano, un misil o una piedra genera la explosión y destruye la plataforma.
	void OnCollisionEnter(Collision col)
	{
		// Only worms, missiles and stones break the platform; bullets do not.
		if(col.gameObject.tag == "Worm" || col.gameObject.tag == "Misil" || col.gameObject.tag == "Stone" )
		{
			Instantiate(destroySmoke, transform.position, transform.rotation);
			Destroy(gameObject);
		}
	}
	
	//Si colisiona con los colliders que hay dentro del objeto como Gatillos. También realiza la función de generar partículas explosivas y destruirse.
	void OnTriggerEnter(Collider other)
		{
			if(other.gameObject.tag == "Worm" )
			{
			Instantiate(destroySmoke, transform.position, transform.rotation);
			Destroy(gameObject);	
			}
		}
}
