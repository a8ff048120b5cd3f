using UnityEngine;

/*
 * The script describes the behaviour of the charater, when the player attacks him.
 * It also makes the enemy to move toward the player, if he is at a certain range.
 * It takes into consideration the restrictions of ground.
 * It also sets the enemy to climb a ledge and die under predestined circumstances.
 */ 
public class Enemigos : MonoBehaviour
{
	private Transform target;							// Get a reference to the players position.
	public int moveSpeed;								// How fast will the enemy move
	public int rotationSpeed;							// How fast will the enemy rotate

	private float Range;								// Range to player
	private float distanceToObstacle;
	private RaycastHit obstacleHit;						// Ground met on the way to the player

	private float EnemJumpStreght;						// How hard he can jump
	public float EnemJumpStreght1;						// How hard he can jump for different cases
	public float EnemJumpStreght2;						// How hard he can jump for different cases

	private Transform EnemyGroundCheck;					// A position marking where to check if the player is grounded
	private bool grounded = false;
	private bool obstacle;
	private bool jumpObstacle;
	private bool climb;									// Whether the enemy is climbing
	private bool touchingPlayer;						// Wheter is in contact with player
	private bool StandOnEnemy;							// Whether the enemy is in contact with another enemy

	private float movX;									// Move variable
	private Vector3 movement;
	private Transform myTransform;
	private bool dead;
	private bool bled;									// Whether the death sound and blood have come

	public GameObject CritterBlood;						// Blood explosion prefab
	private AudioSource CritterDie;						// Sound the enemy makes when it dies
	private AudioSource JacobHurtSnd;					// Sound the player makes when hurt
	private Renderer CritterRenderer;						// Enemy min render
	private Animator CritterAnimator;					// Enemy animaotr
	
	// Ground awake
	void Awake()
	{  
		EnemyGroundCheck = transform.Find("EnemyGroundCheck");
		target = GameObject.Find("Player").GetComponent<Transform>();

		myTransform = transform;
	}
	
	// Get the renderer, animator and sounds, and reset the state
	void Start () 
	{
		CritterRenderer = GetComponentInChildren<Renderer>();
		CritterAnimator = GetComponentInChildren<Animator>();
		CritterDie = GameObject.Find ("CritterDie").GetComponent<AudioSource>();
		JacobHurtSnd = GameObject.Find ("JacobHurt").GetComponent<AudioSource>();

		dead = false;
		grounded = false;
	}

	// Enemies behaviour (still)
	void Update()
	{
		// Determine if grounded
		grounded = Physics.Linecast(CritterRenderer.transform.renderer.bounds.center, 
		                            EnemyGroundCheck.position, 1 << LayerMask.NameToLayer("Ground"));

		// Ray from the enemy to the player against the Ground layer; a hit means ground lies
		// between them, and its distance decides the wall jump below.
		obstacle = Physics.Linecast(transform.position, target.position, out obstacleHit, 1 << LayerMask.NameToLayer("Ground"));
		distanceToObstacle = obstacleHit.distance;

		// Vector2.Distance ignores z. This range drives both chasing (over 1 and up to 45) and
		// despawning (over 45).
		Range = Vector2.Distance(target.transform.position, myTransform.transform.position);

		// Rotate in the player direction and move towards player if in range and not climing
		if (climb == false)
		{
			// The lower bound of 1 stops turning and walking when the enemy is almost on the
			// player; contact also stops the chase.
			if (Range <= 45 && Range > 1 && touchingPlayer == false)
			{
				// The 0.2 dead zone on each side of the player's x keeps the enemy from flipping
				// direction every frame when aligned.
				if (transform.position.x < target.position.x - 0.2f)
				{
					// rotation.y is a quaternion component, not an angle. Once it is near zero the
					// rotation snaps to identity instead of slerping further.
					if (transform.rotation.y > 0.00001f || transform.rotation.y < -0.00001f) {
						var rotation = Quaternion.AngleAxis(0, Vector3.up);
						transform.rotation = Quaternion.Slerp(transform.rotation,
						                                      rotation, rotationSpeed * Time.deltaTime);
					} else {
						var rotation = Quaternion.Euler(0,0,0);
						transform.rotation = rotation;
					}

				}
				else if (transform.position.x > target.position.x + 0.2f)
				{
					var rotation = Quaternion.AngleAxis(-180, Vector3.up);
					// Slerp moves a fraction of the remaining turn each frame, e.g. rotationSpeed
					// 10 at 0.02 s per frame gives 0.2.
					transform.rotation = Quaternion.Slerp(transform.rotation,
					                                      rotation, rotationSpeed * Time.deltaTime);
				}

				// Move towards target
				if (grounded == true)
				{
					if (transform.position.x < target.position.x){
						movX = 1.0f;
						UpdateMovement();
					}
					else if (transform.position.x > target.position.x){
						movX = -1.0f;
						UpdateMovement();
					}
				}
				else if (StandOnEnemy == true){
					if (transform.position.x < target.position.x){
						movX = 0.5f;
						UpdateMovement();
					}
					else if (transform.position.x > target.position.x){
						movX = -0.5f;
						UpdateMovement();
					}
				}
			}

		}
		else if (climb == true && touchingPlayer == false)
			myTransform.position += myTransform.up * moveSpeed * Time.deltaTime;

		//Enemy vanish
		if (Range > 45)
		{
			// Keeps the shared count in step with EnemySpawner, which increments it on every
			// spawn.
			EnemyCount.EnemyNumber --;
			Destroy(gameObject);
		}
		
		// Obsatcle avoiding and critter "parkour"
		if (obstacle == true)
		{
			// Only steep faces count as walls (|normal.x| at least 0.7), and only within 4 units.
			if (obstacleHit.normal.x <= -0.7f || obstacleHit.normal.x >= 0.7f)
			{
				if (grounded == true && distanceToObstacle <= 4)
				{
					EnemJumpStreght = EnemJumpStreght1;
					Jump();
				}
			}
		}
		else if (obstacle == false && climb == false)
		{
			if (transform.position.x > target.transform.position.x)
			{
				// Jumps with the second strength when the player is 3 to 6 units away
				// horizontally.
				if (transform.position.x - target.transform.position.x < 6)
					if (transform.position.x - target.transform.position.x > 3 && grounded == true)
				{
					EnemJumpStreght = EnemJumpStreght2;
					Jump();
				}
				
				if (transform.position.x - target.transform.position.x > 20)
					if (transform.position.x - target.transform.position.x < 21 && grounded == true)
				{
					// The int overload excludes the max, so results are 1 to 4: a 1 in 4 chance
					// each frame while 20 to 21 units away.
					int JumpRandom = Random.Range(1,5);

					if (JumpRandom == 2)
					{
						EnemJumpStreght = EnemJumpStreght1;
						Jump();
					}
				}
			}
			else if (transform.position.x < target.transform.position.x)
			{
				if (target.transform.position.x - transform.position.x < 6)
					if (target.transform.position.x - transform.position.x > 3 && grounded == true)
				{
					EnemJumpStreght = EnemJumpStreght2;
					Jump();
				}
				
				if (target.transform.position.x - transform.position.x > 20)
					if (target.transform.position.x - transform.position.x < 21 && grounded == true)
				{
					int JumpRandom = Random.Range(1,5);

					if (JumpRandom == 2)
					{
						EnemJumpStreght = EnemJumpStreght1;
						Jump();
					}
				}
			}
		}

		// Thrust to simulate air time makes enemy gravity less
		if (grounded == false && climb == false && StandOnEnemy == false && dead == false)
		{
			// Airborne enemies keep moving with the last movX, so a jump carries them forward.
			UpdateMovement ();
		}

		// Enemy dies, blood explosion and die sound
		if (dead == true)
		{
			// The sound and the blood come once; the body is moved down 3000 units per second
			// until it vanishes.
			if (bled == false)
			{
				bled = true;
				CritterDie.Play();
				Instantiate(CritterBlood, new Vector3(transform.position.x, transform.position.y + 0.8f, 0), transform.rotation);
			}
			transform.Translate(Vector3.down * 3000 * Time.deltaTime);
		}

		if (grounded == true || StandOnEnemy == true)
		{
			CritterAnimator.SetBool("Jump",false);

			if (touchingPlayer == true)
			{
				CritterAnimator.SetBool("Attack", true);
			}
			else
			{
				CritterAnimator.SetBool("Attack", false);

			}

		}
		else
		{
			CritterAnimator.SetBool("Jump", true);
		}
	}
		
	// Move horizontally in the direction of movX
	void UpdateMovement()
	{
		movement = new Vector3(movX, 0, 0);
		movement *= Time.deltaTime * moveSpeed;

		transform.position += movement;
	}

	// Critter Jump, addforce
	void Jump()
	{
		// The default ForceMode.Force applies this for a single physics step, so jump strengths
		// must be large relative to mass.
		rigidbody.AddForce(Vector3.up * EnemJumpStreght);
	}

	// Kill enemies from various sources of damage
	void OnTriggerEnter (Collider other)
	{
		// Explosion and MGBullet kills add to the kill count; Worm and FallingRock triggers don't.
		// An enemy already dead is not counted again.
		if (other.gameObject.tag == "Explosion")
		{
			if (dead == false) NumberOfKills.Kills ++;
			dead = true;
		}
		
		if (other.gameObject.tag == "Worm")
		{
			dead = true;
		}
		
		if (other.gameObject.tag == "FallingRock")
		{
			dead = true;
		}
		
		if (other.gameObject.tag == "MGBullet")
		{
			if (dead == false) NumberOfKills.Kills++;
			dead = true;
		}
	}

	// Detect collision with user, other enemies, ground, walls and ammo
	void OnCollisionEnter (Collision col)
	{  
		if (col.gameObject.tag == "Player")
		{
			touchingPlayer = true;

			// Each new contact costs 0.1 health, clamped at 0. The hurt sound only starts if it
			// isn't already playing.
			if (Vida.vida-0.1f >= 0)
			{
				Vida.vida -= 0.1f;

				if (JacobHurtSnd.isPlaying == false)
				{
					JacobHurtSnd.Play();
				}
			}
			else
			{
				Vida.vida = 0;
			}

		}

		if (col.gameObject.tag == "Bullet")
		{
			if (dead == false) NumberOfKills.Kills++;
			dead = true;
		}
		
		if (col.gameObject.tag == "FallingRock")
		{
			if (dead == false) NumberOfKills.Kills ++;
			dead = true;
		}

		if (col.gameObject.tag == "Stone")
		{
			dead = true;
		}
		
		//Enemy stacks on others head
		if (col.gameObject.tag == "Enemy")
		{  
			// A mostly upward contact normal means this enemy landed on top of the other.
			if (col.contacts[0].normal.y > 0.7f)
			{   
				StandOnEnemy = true;
			}
		}
		
		// Enemy climb ledges
		if (col.gameObject.tag == "ground")
		{
			// The tag is lowercase "ground", unlike the Ground layer. A side contact with
			// |normal.x| over 0.5 starts climbing.
			if (col.contacts[0].normal.x < -0.5f || col.contacts[0].normal.x > 0.5f)
			{     
				climb = true;
			}
		}

	}

	// Maintaining position on other critters head or climbing walls
	void OnCollisionStay (Collision col)
	{
		// Any non-ground collision clears climb, so touching the player or another enemy stops a
		// climb.
		if (col.gameObject.tag == "ground")
		{
			if (col.contacts[0].normal.x < -0.5f || col.contacts[0].normal.x > 0.5f)
			{
				climb = true;
			}
			else
			{
				climb = false;
			}
		}
		else
		{
			climb = false;
		}
		
		if (col.gameObject.tag == "Player")
		{
			touchingPlayer = true;
			// Drains 0.1 health per second during contact, without the clamp used on first
			// contact.
			Vida.vida -= 0.1f * Time.deltaTime;
		}

		if (col.gameObject.tag == "Enemy")
		{
			// The stay threshold is 0.8, stricter than the 0.7 used on enter and exit.
			if (col.contacts[0].normal.y > 0.8f)
			{   
				StandOnEnemy = true;
			}
			
			// Side contact with another enemy makes a grounded enemy jump over it, unless it is
			// touching the player.
			if (col.contacts[0].normal.x > 0.8f || col.contacts[0].normal.x < -0.8f)
			{ 
				if (touchingPlayer == false && grounded == true)
				{
					EnemJumpStreght = EnemJumpStreght1;
					Jump();
				}
			}
		}
	}

	// Enemy dettached from ledge and other critter
	void OnCollisionExit (Collision col)
	{
		if (col.gameObject.tag == "ground")
		{
			// Exit collisions carry no contact points; OnCollisionStay sets climbing again while a
			// side contact lasts.
			climb = false;
		}

		if (col.gameObject.tag == "Player")
		{
			touchingPlayer = false;
		}
		
		if (col.gameObject.tag == "Enemy")
		{
			// Exit collisions carry no contact points: it was the enemy beneath that let go.
			if (col.gameObject.transform.position.y < transform.position.y)
			{   
				StandOnEnemy = false;
			}
		}
	}
}
