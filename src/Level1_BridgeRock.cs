using UnityEngine;

public class Level1_BridgeRock : MonoBehaviour {

	//Variable que comprueba la Salud del Objeto
	public static int Health;
	
	//Objetos a spawnear con sus efectos de partículas y sus Puntos de Spawn
	public GameObject Rock1;
    public GameObject Rock2;
    public GameObject Rock3;
    public GameObject Smoke;
	private bool rock2Spawn;
	private bool rock3Spawn;
	private int checkpoint;
	public Transform Spawner;
	private AudioSource BreakSnd;
	

// Use this for initialization
	void Start () {
		BreakSnd = GameObject.Find("CapsuleCrashSnd").GetComponent<AudioSource>();
		// Health is static, so every rock script reads and damages this one shared value; Start
		// resets it to 300 each time a scene loads.
		Health = 300;
		rock2Spawn = true;
        rock3Spawn = false;
		
		// At checkpoint 3 the rock is removed outright and no piece is spawned; any other saved
		// value, including an unset one, starts at stage one.
		checkpoint = PlayerPrefs.GetInt("Checkpoint");
		if (checkpoint == 3){ 
		Destroy (gameObject);	
		}
		else{
			Instantiate(Rock1, Spawner.transform.position, Rock1.transform.rotation);
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		//Comprueba si el objeto ha sufrido un daño basado en la Salud de la Roca que debería de generar la alerta.
		//Spawnea la nueva roca con sus efectos de partículas y el sonido de rotura.
		if (Health <= 200 && rock2Spawn == true){
			Instantiate(Smoke, transform.position, transform.rotation);						
			Instantiate(Rock2, Spawner.transform.position, Rock1.transform.rotation);
			if(!BreakSnd.isPlaying){BreakSnd.Play();}
            rock3Spawn = true;
			rock2Spawn = false;
			}
		if (Health <= 100 && rock3Spawn == true){
			Instantiate(Smoke, transform.position, transform.rotation);			
			Instantiate(Rock3, Spawner.transform.position, Rock1.transform.rotation);
			if(!BreakSnd.isPlaying){BreakSnd.Play();}
            rock3Spawn = false;
			}
			
			// This check has no flag, but Destroy ends the object, so the smoke and sound fire
			// only once.
			if (Health <= 0)
			{
				Instantiate(Smoke, transform.position, transform.rotation);
				if(!BreakSnd.isPlaying){BreakSnd.Play();}
				Destroy(gameObject);
			}
	
	}
	
	//Comprueba si hay una bala o un misil y resta la salud dependiendo de que es
	void OnCollisionEnter(Collision col)
	{
		if (col.gameObject.tag == "Bullet")
		{
            Health -= 5;
		}
		
		if (col.gameObject.tag == "Misil")
		{	
            Health -= 15;
		}
    }
	
	/// <summary>
	/// Machine-gun bullets are triggers, so they deal damage here and not in the collision handler.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		
		if (other.gameObject.tag == "MGBullet")
		{
            Health -= 8;
		}
	}
}
