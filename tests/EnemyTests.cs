/*
 * Runs the enemy scripts through Host and checks what they do: spawners, critters, patrol and boss
 * drones, worms, the worm boss and the breakable bridge rock. Each test first builds a scene with
 * a helper such as Field, Spawner, Drones, Worms, Boss or Bridge, inside Host.Scene. It then moves
 * time on with Host.Frame and Host.Run and fakes contacts with Host.Trigger and Host.Collide.
 * Results are read from clone counts, sounds, drawings and static counters such as EnemyCount,
 * NumberOfKills, Vida and WormWater. Tests set many of these statics directly because they are
 * shared between tests.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class EnemyTests : Play
{
	/// <summary>
	/// Scene objects shared by the builders and the tests; each builder fills only the fields its
	/// tests use.
	/// </summary>
	GameObject player, ground, area, spawner, critterPrefab, dronePrefab, body, tail;

	/// <summary>
	/// Builds the ground, the player at playerX (10 unless given), a Game object with the kill and
	/// enemy counters, and the critter prefab, then runs the test's extra build in the same scene.
	/// It ends with one frame, so the scene has run once before the test acts.
	/// </summary>
	void Field (Action build = null, float playerX = 10)
	{
		Host.Scene(() =>
		{
			ground = Stage();
			player = Player(playerX);
			player.AddComponent<PlayerMovement>();
			var game = new GameObject("Game");
			game.AddComponent<NumberOfKills>();
			game.AddComponent<EnemyCount>();
			game.AddComponent<EnemyNoClip>();
			critterPrefab = CritterPrefab();
			build?.Invoke();
		});
		Host.Frame();
	}

	void Spawner (float water)
	{
		// Stored before the scene is built, so the spawner scene sees this water value from its
		// first frame.
		PlayerPrefs.SetFloat("agua", water);
		Field(() =>
		{
			player.AddComponent<Agua>();
			spawner = Make("Spawner");
			// The spawner's target is a prefab tagged Enemy, so its copies show up in Count as
			// "Critter(Clone)".
			spawner.AddComponent<EnemySpawner>().EnemyToSpawn = Make("Critter", "Enemy", prefab: true);
		});
	}

	[Fact]
	public void SpawnerSendsACritterEachSecondWhileFewerThanWaterOverTenAreOut ()
	{
		// Left over from an earlier load: the count starts again from zero.
		EnemyCount.EnemyNumber = 3;
		// Water 39 over ten is 3.9.
		Spawner(39);
		// Nothing comes out in the first 0.9 s, and one critter is out by 1.1 s.
		Host.Run(0.9f);
		Assert.Equal(0, Count("Critter(Clone)"));
		Host.Run(0.2f);
		Assert.Equal(1, Count("Critter(Clone)"));
		Host.Run(4);
		// After 5.1 s there are still three, not five, because the cap has stopped further spawns.
		Assert.Equal(3, Count("Critter(Clone)"));
		// Three clones and a count of 3 show the count started at zero, not at the leftover 3.
		Assert.Equal(3, EnemyCount.EnemyNumber);
	}

	[Fact]
	public void SpawnerSendsNoneInTheIntroOneOnTheStartAreaAndNoneFromTheGround ()
	{
		Spawner(100);
		// These flags are static, so the test clears each one before it checks the next case.
		L1_Intro.OnIntro = true;
		Host.Run(3);
		Assert.Equal(0, Count("Critter(Clone)"));
		L1_Intro.OnIntro = false;
		PlayerOnStartArea.OnStartArea = true;
		Host.Run(3);
		// With the player on the start area, only one critter comes out in 3 s.
		Assert.Equal(1, Count("Critter(Clone)"));
		PlayerOnStartArea.OnStartArea = false;
		GameObject rock = Make("Rock", "ground");
		// A ground-tagged object inside the spawner's trigger blocks spawning until the object
		// leaves.
		Host.Trigger(spawner, rock);
		Host.Run(3);
		Assert.Equal(1, Count("Critter(Clone)"));
		Host.Trigger(spawner, rock, "Exit");
		Host.Run(1.1f);
		Assert.Equal(2, Count("Critter(Clone)"));
	}

	[Fact]
	public void CritterChasesHurtsOnContactAndDiesToAnExplosion ()
	{
		Field();
		Vida.vida = 100;
		// The critter starts at x 0 and the player stands at x 10.
		GameObject critter = Spawn(critterPrefab, 0);
		// The critter was placed directly rather than by the spawner, so the count is set to 1 by
		// hand; its death must bring it back to 0.
		EnemyCount.EnemyNumber = 1;
		Host.Run(0.5f);
		// After half a second the critter has moved between 2.3 and 2.6 toward the player.
		Assert.InRange(critter.transform.position.x, 2.3f, 2.6f);

		// Contact from the left costs the player 0.1 health (100 to 99.9), plays the hurt sound
		// and sets Attack on the critter's Animator.
		Host.Collide(critter, player, Vector3.left);
		Host.Frame();
		Assert.Equal(99.9f, Vida.vida, 0.001f);
		Assert.True(Sound("JacobHurt").isPlaying);
		Assert.True(critter.GetComponentInChildren<Animator>().GetBool("Attack"));

		Host.Trigger(critter, Make("Blast", "Explosion"));
		// The kill, the death sound and one blood clone all appear in the frame of the explosion,
		// while the critter itself is gone only after the next frame.
		Host.Frame();
		Assert.Equal(1, NumberOfKills.Kills);
		Assert.True(Sound("CritterDie").isPlaying);
		Assert.Equal(1, Count("Blood(Clone)"));
		Host.Frame();
		Assert.True(critter == null);
		Assert.Equal(0, EnemyCount.EnemyNumber);
	}

	[Fact]
	public void CritterKillsCountForShotsExplosionsAndFallingRocksButNotWormsOrStones ()
	{
		Field();
		// Each row gives the hitting tag, whether it arrives as a trigger or as a collision, the
		// kills it should add and whether the critter dies. FallingRock counts only as a
		// collision, and a Bullet trigger does nothing.
		var hits = new (string tag, bool trigger, int kills, bool dies)[]
		{
			("Explosion", true, 1, true), ("MGBullet", true, 1, true), ("Worm", true, 0, true), ("FallingRock", true, 0, true),
			("Bullet", false, 1, true), ("FallingRock", false, 1, true), ("Stone", false, 0, true), ("Bullet", true, 0, false),
		};
		foreach (var hit in hits)
		{
			int before = NumberOfKills.Kills;
			// Each row uses a fresh critter and compares kills before and after, so earlier rows
			// do not change the result.
			GameObject critter = Spawn(critterPrefab, 0);
			Host.Frame();
			GameObject by = Make("Hit", hit.tag, 20, 20);
			if (hit.trigger)
				Host.Trigger(critter, by);
			else
				Host.Collide(critter, by, Vector3.left);
			Host.Frame();
			Assert.Equal(hit.kills, NumberOfKills.Kills - before);
			// Death means the critter was destroyed or knocked below y -10.
			Assert.Equal(hit.dies, critter == null || critter.transform.position.y < -10);
		}

		// Critters (layer 14) and particles (layer 17) pass through each other.
		GameObject spared = Spawn(critterPrefab, 0);
		// Layers 14 and 17 are set by hand, so the same FallingRock collision that kills in the
		// table leaves this critter standing.
		spared.layer = 14;
		Host.Frame();
		GameObject dust = Make("Dust", "FallingRock", 20, 20);
		dust.layer = 17;
		Host.Collide(spared, dust, Vector3.left);
		Host.Frame();
		Assert.True(spared.transform.position.y > -10);
	}

	[Fact]
	public void CrittersClimbLedgesAndWalkOnEachOther ()
	{
		Field();
		// The critter starts at (0, 5).
		GameObject critter = Spawn(critterPrefab, 0, 5);
		GameObject ledge = Make("Ledge", "ground", 1, 5);
		// The ledge at (1, 5) touches it from the left.
		Host.Collide(critter, ledge, Vector3.left);
		Host.Run(1);
		// After 1 s the critter has climbed to y 10 without moving in x.
		Assert.Equal(new Vector3(0, 10, 0), critter.transform.position, (a, b) => Vector3.Distance(a, b) < 0.01f);
		Host.Collide(critter, ledge, Vector3.left, "Exit");
		Host.Run(1);
		// After contact ends it stays at y 10.
		Assert.Equal(10, critter.transform.position.y, 0.01f);

		GameObject below = Make("Below", "Enemy", 0, 9);
		// Touching an Enemy below it from above makes the critter walk across to x 2.5 within a
		// second. Jump stays false while it stands and turns true one frame after the contact
		// ends.
		Host.Collide(critter, below, Vector3.up);
		Host.Run(1);
		Assert.Equal(2.5f, critter.transform.position.x, 0.01f);
		Assert.False(critter.GetComponentInChildren<Animator>().GetBool("Jump"));
		Host.Collide(critter, below, Vector3.up, "Exit");
		Host.Frame();
		Assert.True(critter.GetComponentInChildren<Animator>().GetBool("Jump"));
	}

	[Fact]
	public void CrittersJumpAtWallsAndGapsAndVanishPast45 ()
	{
		Field();
		// The wall on layer 8 at x 3 is made 10 tall, which puts it in the critter's way.
		GameObject wall = Make("Wall", "Untagged", 3, 0);
		wall.layer = 8;
		wall.GetComponent<Collider>().size = new Vector3(1, 10, 1);
		GameObject critter = Spawn(critterPrefab, 0);
		Host.Frame();
		// Vertical velocity grows by 300 × 0.02 = 6 per frame: 6 after one frame, 12 after two.
		Assert.Equal(300 * 0.02f, critter.GetComponent<Rigidbody>().velocity.y, 0.001f);
		Host.Frame();
		Assert.Equal(2 * 300 * 0.02f, critter.GetComponent<Rigidbody>().velocity.y, 0.001f);

		// The wall is moved away, so the critter at x 5 meets a gap instead and gets 200 × 0.02 =
		// 4 per frame.
		wall.transform.position = new Vector3(100, 100, 0);
		GameObject atGap = Spawn(critterPrefab, 5);
		Host.Frame();
		Assert.Equal(200 * 0.02f, atGap.GetComponent<Rigidbody>().velocity.y, 0.001f);

		EnemyCount.EnemyNumber = 1;
		// The player stands at x 10, so x 55.5 is 45.5 away, past 45; the critter is gone after
		// one frame and the count drops from 1 to 0.
		GameObject far = Spawn(critterPrefab, 55.5f);
		Host.Frame();
		Assert.True(far == null);
		Assert.Equal(0, EnemyCount.EnemyNumber);
	}

	[Fact]
	public void CritterContactHealthStopsAtZeroAndTouchingDrainsATenthASecond ()
	{
		Field();
		GameObject critter = Spawn(critterPrefab, 0);
		Host.Frame();
		Vida.vida = 0.05f;
		Host.Collide(critter, player, Vector3.left);
		// Checked straight after Collide with no frame in between, so the contact damage is
		// applied during the call. 0.05 minus 0.1 stops at 0.
		Assert.Equal(0, Vida.vida);
		Vida.vida = 50;
		// 50 frames of 0.02 s are one second of touching, which takes 50 down to 49.9.
		for (int i = 0; i < 50; i++)
		{
			Host.Collide(critter, player, Vector3.left, "Stay");
			Host.Frame();
		}
		Assert.Equal(49.9f, Vida.vida, 0.001f);
	}

	/// <summary>
	/// Builds the standard field with the player at x 0 and a drone prefab driven by the script T.
	/// </summary>
	void Drones<T> () where T : MonoBehaviour, new()
	{
		Field(() => dronePrefab = DronePrefab<T>(), 0);
	}

	[Fact]
	public void DroneWakesNearThePatrolsFiresTakesDamageAndExplodesAfterFalling ()
	{
		Drones<DronBehaviour>();
		// At x -30 the player is too far for the drone at (0, 5) to wake in a whole second.
		player.transform.position = new Vector3(-30, 0, 0);
		GameObject drone = Spawn(dronePrefab, 0, 5);
		var dron = drone.GetComponent<DronBehaviour>();
		dron.DronVelocity = 10;
		dron.dronRotationVelocity = 50;
		Host.Run(1);
		Assert.Equal(0, Count("DronBullet(Clone)"));

		player.transform.position = new Vector3(-20, 0, 0);
		Host.Frame();
		Assert.Equal(1, Count("DronBullet(Clone)"));
		// The first shot leaves at y 5.2 and the next one at y 4.8, 0.2 above and below the
		// drone's height of 5.
		Assert.Equal(5.2f, Host.FindAll("DronBullet(Clone)")[0].transform.position.y, 0.001f);
		Host.Run(0.74f);
		Assert.Equal(2, Count("DronBullet(Clone)"));
		Assert.Equal(4.8f, Host.FindAll("DronBullet(Clone)")[1].transform.position.y, 0.001f);
		float least = 0;
		// 200 frames are 4 s of patrol at speed 10. The lowest x reached is near -35, and the
		// drone then turns back more than 5.
		for (int i = 0; i < 200; i++)
		{
			Host.Frame();
			least = Math.Min(least, drone.transform.position.x);
		}
		Assert.Equal(-35, least, 0.3f);
		Assert.True(drone.transform.position.x > least + 5);

		List<Drawing> bar = Host.Drawings.FindAll(d => d.image != null);
		// Two image drawings of width 50 make the health bar.
		Assert.Equal(new[] { 50f, 50f }, bar.ConvertAll(d => d.rect.width));
		Host.Collide(drone, Make("Shot", "Bullet"), Vector3.left);
		Host.Trigger(drone, Make("Blast", "Explosion"));
		Host.Trigger(drone, Make("Burst", "MGBullet"));
		Host.Frame();
		// A bullet collision, an explosion trigger and an MGBullet trigger in one frame shrink the
		// DronLife100 image from 50 to 21.
		Assert.Equal(21, Host.Drawings.FindAll(d => d.image == dron.DronLife100)[0].rect.width, 0.001f);
		for (int i = 0; i < 3; i++)
			Host.Collide(drone, Make("Shot", "Bullet"), Vector3.left);
		Host.Frame();
		// Three more bullets make the drone fall with gravity, and its bar is no longer drawn.
		Assert.True(drone.GetComponent<Rigidbody>().useGravity);
		Assert.DoesNotContain(Host.Drawings, d => d.image != null);
		Host.Collide(drone, ground, Vector3.up);
		// The ground contact raises the explosion, its sound and the DeadDrones count during the
		// Collide call; the drone object is removed only after the following frame.
		Assert.Equal(1, Count("DronExplosion(Clone)"));
		Assert.True(Sound("ExplosionSound").isPlaying);
		Assert.Equal(1, EnemyCount.DeadDrones);
		Host.Frame();
		Assert.True(drone == null);
	}

	// Runs the frames and gives the seconds between the shots fired in them.
	static List<float> Gaps (float seconds)
	{
		var times = new List<float>();
		int shots = Count("DronBullet(Clone)");
		// The loop count assumes 0.02 s frames. Only one shot per frame is seen, because a rise of
		// any size records a single time.
		for (int i = 0; i < seconds / 0.02f; i++)
		{
			Host.Frame();
			if (Count("DronBullet(Clone)") > shots)
				times.Add(Time.time);
			shots = Count("DronBullet(Clone)");
		}
		var gaps = new List<float>();
		for (int i = 1; i < times.Count; i++)
			gaps.Add((float)Math.Round(times[i] - times[i - 1], 1));
		return gaps;
	}

	[Fact]
	public void DroneFiresBurstsOfFourFromTheThirdLegUntilTheFifth ()
	{
		Drones<DronBehaviour>();
		GameObject drone = Spawn(dronePrefab, 10, 5);
		// A still drone at (10, 5) with the player at x 0 fires single shots 0.7 s apart.
		drone.GetComponent<DronBehaviour>().DronVelocity = 0;
		Assert.Equal(new List<float> { 0.7f, 0.7f }, Gaps(1.5f));
		// Moving the player to 25, -5 and 25 on three frames switches the drone to bursts.
		foreach (float x in new[] { 25f, -5f, 25f })
		{
			player.transform.position = new Vector3(x, 0, 0);
			Host.Frame();
		}
		List<float> burst = Gaps(4);
		// The window is centred on the first 1.1 s pause: four shots 0.2 s apart on each side of
		// it.
		Assert.Equal(new List<float> { 0.2f, 0.2f, 0.2f, 1.1f, 0.2f, 0.2f, 0.2f }, burst.GetRange(burst.IndexOf(1.1f) - 3, 7));
		// Two more moves, to -5 and 25, return the drone to single shots. The first 0.8 s is run
		// and discarded so the change has settled before the gaps are measured.
		foreach (float x in new[] { -5f, 25f })
		{
			player.transform.position = new Vector3(x, 0, 0);
			Host.Frame();
		}
		Gaps(0.8f);
		Assert.Equal(new List<float> { 0.7f, 0.7f }, Gaps(2.2f).GetRange(0, 2));
	}

	[Fact]
	public void BossDronesWakeAtAnyDistanceAndFreeTheirSlotWhenTheyFall ()
	{
		Drones<DronBossBehaviour>();
		// At x 500 the player is far away, yet both boss drones fire in the first frame.
		player.transform.position = new Vector3(500, 0, 0);
		// These slot counters are static on WormWater; each boss drone frees its slot once its
		// health is 0.
		WormWater.dronMaxnumberFront = WormWater.dronMaxnumberBack = 1;
		GameObject front = Spawn(dronePrefab, 0, 5), back = Spawn(dronePrefab, 0, 12);
		Host.Frame();
		Assert.Equal(2, Count("DronBullet(Clone)"));
		foreach (GameObject drone in new[] { front, back })
			drone.GetComponent<DronBossBehaviour>().DronHealth = 0;
		Host.Run(0.1f);
		Assert.Equal((0, 0), (WormWater.dronMaxnumberFront, WormWater.dronMaxnumberBack));
		Host.Collide(front, ground, Vector3.up);
		Host.Frame();
		Assert.True(front == null);
		// A boss drone falling on the ground is destroyed but does not add to DeadDrones, unlike a
		// normal drone.
		Assert.Equal(0, EnemyCount.DeadDrones);
	}

	/// <summary>
	/// The worm prefab has a head child with smoke effects and a tail child whose effect uses the
	/// Aux prefab; spawned copies are named "Worm(Clone)".
	/// </summary>
	GameObject WormPrefab ()
	{
		GameObject worm = Make("Worm", "Worm", prefab: true);
		worm.AddComponent<Rigidbody>();
		worm.AddComponent<HingeJoint>();
		worm.AddComponent<WormBehaviour>().wormLaunchForce = 100;
		worm.AddComponent<wormDestroy>();
		GameObject head = Child(worm, "Head", 2);
		head.AddComponent<wormHeadDetectDestroy>();
		head.AddComponent<HeadFXControl>().WormSmoke = Make("WormSmoke", prefab: true);
		GameObject aux = Make("Aux", prefab: true);
		aux.AddComponent<WormTailFxControlAux>();
		Child(worm, "Tail", -2).AddComponent<TailFXControl>().Aux = aux;
		return worm;
	}

	void Worms (int seed = 0)
	{
		// Seeding the random generator makes the side a worm comes from repeatable for a given
		// seed.
		UnityEngine.Random.seed = seed;
		Field(() =>
		{
			area = Make("Worms", "WormArea");
			var worms = Make("WormSpawner").AddComponent<wormSpawnerV2>();
			worms.Worm = WormPrefab();
			worms.WormSmoke = Make("WormSmoke", prefab: true);
		}, 0);
		// The player enters the worm area only after the scene is built and has run one frame.
		Host.Trigger(player, area);
	}

	GameObject NextWorm ()
	{
		// Waits up to 400 frames (8 s at 0.02 s) for a worm, then one more frame so the new worm
		// has run before it is read.
		for (int i = 0; i < 400 && Count("Worm(Clone)") == 0; i++)
			Host.Frame();
		Host.Frame();
		return Host.FindAll("Worm(Clone)")[0];
	}

	/// <summary>
	/// Needs an active object named "Main Camera" with an Animator; otherwise Find gives null and
	/// reading this throws.
	/// </summary>
	static bool Rumble => GameObject.Find("Main Camera").GetComponent<Animator>().GetBool("Rumble");

	[Fact]
	public void WormsBurstBesideThePlayerInWormAreasAndLeaveAfter30Seconds ()
	{
		Worms();
		GameObject worm = NextWorm();
		// The first worm appears between 3 and 6.1 s.
		Assert.InRange(Time.time, 3, 6.1f);
		Assert.True(Sound("Earthquake").isPlaying && Sound("Earthquake").volume > 0);
		Assert.True(Rumble);
		Assert.Equal(1, Count("WormSmoke(Clone)"));
		float side = Math.Sign(worm.transform.position.x);
		// It rises 18 to one side of the player at x 0 and is thrown toward the other side at 70
		// degrees above horizontal.
		Assert.Equal(18, Math.Abs(worm.transform.position.x), 0.001f);
		Vector3 launch = worm.GetComponent<Rigidbody>().velocity;
		Assert.Equal(-side, Math.Sign(launch.x));
		Assert.Equal(70, Math.Atan2(launch.y, Math.Abs(launch.x)) * 180 / Math.PI, 0.01);

		// The tail leaving the ground stops the rumble and the earthquake sound at once.
		Host.Trigger(worm.transform.Find("Tail").gameObject, ground, "Exit");
		Assert.False(Rumble || Sound("Earthquake").isPlaying);
		// The worm is still there after 29.8 s and gone after 30.1 s.
		Host.Run(29.8f);
		Assert.Equal(1, Count("Worm(Clone)"));
		Host.Run(0.3f);
		Assert.Equal(0, Count("Worm(Clone)"));
		NextWorm();
		Assert.Equal(1, Count("Worm(Clone)"));

		// Leaving the area with a worm out ends the spawner's rumble and fades its sound out.
		Host.Trigger(player, area, "Exit");
		Host.Run(2.1f);
		Assert.False(Rumble || Sound("Earthquake").isPlaying);
	}

	[Fact]
	public void WormsComeFromBothSidesEndAtAWormDestroyTriggerAndRumbleOnTheGround ()
	{
		var sides = new HashSet<float>();
		// Tries seeds from 0 upward until worms have come from both sides, checking each launch as
		// it goes.
		for (int seed = 0; sides.Count < 2; seed++)
		{
			Worms(seed);
			GameObject worm = NextWorm();
			float side = Math.Sign(worm.transform.position.x);
			sides.Add(side);
			Vector3 launch = worm.GetComponent<Rigidbody>().velocity;
			Assert.Equal(18, Math.Abs(worm.transform.position.x), 0.001f);
			Assert.Equal(-side, Math.Sign(launch.x));
			Assert.Equal(70, Math.Atan2(launch.y, Math.Abs(launch.x)) * 180 / Math.PI, 0.01);
			// For a turn about Y only, the quaternion's y is sin(angle / 2). A worm on the right,
			// turned 180 degrees, gives |y| = 1 and so 180; one on the left gives 0.
			Assert.Equal(side > 0 ? 180 : 0, Math.Abs(worm.transform.rotation.y) * 180, 0.01);
		}

		GameObject wormNow = Host.FindAll("Worm(Clone)")[0];
		GameObject head = wormNow.transform.Find("Head").gameObject;
		Host.Trigger(wormNow.transform.Find("Tail").gameObject, ground, "Exit");
		// When the head touches ground 2.8 s after the tail left, there is no rumble. At 3.1 s it
		// rumbles and makes a second smoke clone.
		Host.Run(2.8f);
		Host.Trigger(head, ground);
		Assert.False(Rumble);
		Host.Run(0.3f);
		Host.Trigger(head, ground);
		Assert.True(Rumble);
		Assert.Equal(2, Count("WormSmoke(Clone)"));

		// The tail landing again creates one Aux clone. By 1.02 s the rumble has stopped, and by
		// 2.02 s the Aux clone and the earthquake sound are gone too.
		Host.Trigger(wormNow.transform.Find("Tail").gameObject, ground);
		Assert.Equal(1, Count("Aux(Clone)"));
		Host.Run(1.02f);
		Assert.False(Rumble);
		Host.Run(1);
		Assert.Equal(0, Count("Aux(Clone)"));
		Assert.False(Sound("Earthquake").isPlaying);

		Host.Trigger(head, Make("End", "wormDestroy"));
		Host.Frame();
		Assert.Equal(0, Count("Worm(Clone)"));
	}

	[Fact]
	public void WormTargetKeepsWithinFourOfThePlayerInWormAreas ()
	{
		GameObject target = null;
		Field(() => target = Make("Target"), 0);
		target.AddComponent<WormTargetMovement>().PlayerWTPosition = player.transform;
		target.transform.position = new Vector3(10, 0, 0);
		Host.Run(1);
		// Outside a worm area the target stays at x 10.
		Assert.Equal(10, target.transform.position.x);
		Host.Trigger(player, Make("Worms", "WormArea"));
		Host.Run(0.2f);
		// After entering, it moves 3 units in 0.2 s toward the player at x 0.
		Assert.Equal(7, target.transform.position.x, 0.01f);
		Host.Run(1);
		float least = 10, most = -10;
		for (int i = 0; i < 100; i++)
		{
			Host.Frame();
			least = Math.Min(least, target.transform.position.x);
			most = Math.Max(most, target.transform.position.x);
		}
		// Over the next 100 frames (2 s) it swings between -4 and 4, rounded.
		Assert.Equal((-4, 4), ((float)Math.Round(least), (float)Math.Round(most)));
	}

	void Boss ()
	{
		// The player starts with 50 water for the boss fight.
		PlayerPrefs.SetFloat("agua", 50);
		Field(() =>
		{
			player.AddComponent<PlayerSuckWormWater>();
			player.AddComponent<Agua>();
			area = Make("Boss", "BossArea");
			body = Make("WormBody", "Worm");
			tail = Make("WormTail", "Worm");
			foreach (GameObject part in new[] { body, tail })
			{
				part.AddComponent<Rigidbody>();
				part.AddComponent<Renderer>();
			}
			body.AddComponent<wormDetectDamage>();
			tail.AddComponent<wormTailScript>();
			var boss = Add<WormWater>(new GameObject("Boss"));
			boss.DronBoss = Make("DronBoss", prefab: true);
			boss.spawnPoint1 = boss.spawnPoint2 = area.transform;
		}, 0);
	}

	/// <summary>
	/// Each shot is a new object with the given tag placed at (50, 50), sent as a trigger.
	/// </summary>
	static void Shoot (GameObject part, string tag, int times = 1)
	{
		for (int i = 0; i < times; i++)
			Host.Trigger(part, Make("Shot", tag, 50, 50));
	}

	[Fact]
	public void BossIsStunnedByShotsDrainedByTheStillPlayerAndRecovers ()
	{
		Boss();
		// The boss drone appears only once the player is in the boss area and a frame has run;
		// three image drawings are then on screen.
		Assert.Equal(0, Count("DronBoss(Clone)"));
		Host.Trigger(player, area);
		Host.Frame();
		Assert.Equal(1, Count("DronBoss(Clone)"));
		Assert.Equal(3, Host.Drawings.FindAll(d => d.image != null).Count);

		Shoot(body, "Bullet");
		Shoot(body, "MGBullet");
		Shoot(body, "Misil");
		// A Bullet, an MGBullet and a Misil take 33 together, from 200 to 167.
		Assert.Equal(200 - 33, WormWater.wormLife);
		Shoot(body, "Misil", 9);
		Host.Frame();
		// Nine more missiles and a frame stun the boss: body and tail fall with gravity and become
		// solid colliders.
		Assert.True(body.GetComponent<Rigidbody>().useGravity && !body.GetComponent<Collider>().isTrigger);
		Assert.True(tail.GetComponent<Rigidbody>().useGravity && !tail.GetComponent<Collider>().isTrigger);
		Shoot(body, "Misil");
		// One more missile leaves life at -13; stunned, it is not stopped at 0.
		Assert.Equal(-13, WormWater.wormLife);

		Host.Trigger(player, body, "Stay");
		Host.Run(1);
		// One second of the still player inside the body moves water from the boss, down to 380,
		// to the player, up from 50 to 60. The second Group drawing shows 380 as its width.
		Assert.Equal(380, WormWater.wormWater, 0.01f);
		Assert.Equal(60, Agua.agua, 0.01f);
		Assert.Equal(380, Host.Drawings.FindAll(d => d.kind == "Group")[1].rect.width, 0.01f);
		// Holding Horizontal at 1 makes the player move, and the boss water then stays near 380.
		Host.Axis("Horizontal", 1);
		Host.Frame();
		Host.Trigger(player, body, "Stay");
		Host.Run(1);
		Assert.Equal(380, WormWater.wormWater, 0.5f);

		// The stun began with the nine missiles. After 1 + 0.02 + 1 + 12.5 = 14.5 s life is still
		// -13; 0.6 s later it is back to 200.
		Host.Run(12.5f);
		Assert.Equal(-13, WormWater.wormLife);
		Host.Run(0.6f);
		Assert.Equal(200, WormWater.wormLife);
		Assert.True(body.GetComponent<Collider>().isTrigger && tail.GetComponent<Collider>().isTrigger);
		Assert.False(body.GetComponent<Rigidbody>().useGravity);
		// On recovery the colliders are triggers again, gravity is off and a second boss drone
		// appears.
		Assert.Equal(2, Count("DronBoss(Clone)"));

		// Recovered, it takes shots again and is stunned for another 15 s.
		Shoot(tail, "Bullet");
		Shoot(body, "Misil", 10);
		// From 200, a tail bullet and ten missiles end at -5. Life does not change in the next
		// second, and the boss is stunned again.
		Assert.Equal(-5, WormWater.wormLife);
		Host.Run(1);
		Assert.Equal(-5, WormWater.wormLife);
		Assert.True(body.GetComponent<Rigidbody>().useGravity && !body.GetComponent<Collider>().isTrigger);
	}

	[Fact]
	public void BossHurtsThePlayerOnceTakesShotsOnlyInItsAreaAndDigsBackTo5 ()
	{
		Boss();
		Vida.vida = 30;
		Host.Trigger(player, body);
		Host.Trigger(player, tail);
		// Touching body and tail together takes the player from 30 to 5 only once.
		Assert.Equal(5, Vida.vida);
		Host.Frame();
		Vida.vida = 10;
		Host.Trigger(player, Host.FindAll("WormBody")[0]);
		// Touching the body again on a later frame does no harm.
		Assert.Equal(10, Vida.vida);
		Shoot(body, "Misil");
		// Shots before the player has entered the boss area leave life at 200.
		Assert.Equal(200, WormWater.wormLife);

		Host.Trigger(player, area);
		Shoot(tail, "Bullet");
		Shoot(tail, "MGBullet");
		Shoot(tail, "Misil");
		Assert.Equal(200 - 33, WormWater.wormLife);
		WormWater.wormLife = 100;
		Host.Run(1);
		// At life 100 the body turns yellowish (low blue, high green); at 50 the tail loses its
		// green.
		Assert.True(body.GetComponent<Renderer>().material.color.b < 0.5f && body.GetComponent<Renderer>().material.color.g > 0.9f);
		WormWater.wormLife = 50;
		Host.Run(1);
		Assert.True(tail.GetComponent<Renderer>().material.color.g < 0.5f);

		Host.Trigger(body, ground);
		WormWater.wormLife = 0;
		Host.Frame();
		// With the body on the ground, life 0 becomes 5 in the next frame and gravity is off.
		Assert.Equal(5, WormWater.wormLife);
		Assert.False(body.GetComponent<Rigidbody>().useGravity);
	}

	void Bridge ()
	{
		Field(() =>
		{
			var rock = Make("BridgeRock").AddComponent<Level1_BridgeRock>();
			rock.Rock1 = Make("Rock1", prefab: true);
			rock.Rock1.AddComponent<Rock1Destroy>();
			rock.Rock2 = Make("Rock2", prefab: true);
			rock.Rock2.AddComponent<Rock2Destroy>();
			rock.Rock3 = Make("Rock3", prefab: true);
			rock.Rock3.AddComponent<Rock3Destroy>();
			rock.Smoke = Make("Smoke", prefab: true);
			// The rock spawns its stage pieces at its own transform.
			rock.Spawner = rock.transform;
			body = Make("Bridge");
			body.AddComponent<Rigidbody>();
			body.AddComponent<BridgeFreeze>().PlayerClip = Make("PlayerClip");
			tail = Make("Stone");
			tail.AddComponent<IgnoreLastStone>();
			Make("FinalStone");
		});
	}

	/// <summary>
	/// MGBullets arrive as triggers and other tags as collisions, aimed at whatever is named
	/// BridgeRock at that moment.
	/// </summary>
	static void Hit (string tag, int times = 1)
	{
		for (int i = 0; i < times; i++)
			if (tag == "MGBullet")
				Host.Trigger(GameObject.Find("BridgeRock"), Make("Shot", tag, 50, 50));
			else
				Host.Collide(GameObject.Find("BridgeRock"), Make("Shot", tag, 50, 50), Vector3.left);
	}

	[Fact]
	public void BridgeRockBreaksInStagesUnderFireAndTheBridgeFreezes ()
	{
		Bridge();
		Assert.Equal(1, Count("Rock1(Clone)"));
		Hit("Misil", 6);
		Hit("Bullet", 2);
		// Six missiles and two bullets leave Health at 200.
		Assert.Equal(200, Level1_BridgeRock.Health);
		Host.Run(0.1f);
		// The stage change shows 0.1 s later: Rock1 gives way to Rock2, with one smoke and the
		// crash sound.
		Assert.Equal((0, 1, 1), (Count("Rock1(Clone)"), Count("Rock2(Clone)"), Count("Smoke(Clone)")));
		Assert.True(Sound("CapsuleCrashSnd").isPlaying);
		Hit("MGBullet", 13);
		// Thirteen MGBullets take Health from 200 to 96, a drop of 104.
		Assert.Equal(96, Level1_BridgeRock.Health);
		Host.Run(0.1f);
		Assert.Equal((0, 1, 2), (Count("Rock2(Clone)"), Count("Rock3(Clone)"), Count("Smoke(Clone)")));
		Hit("Bullet", 20);
		Host.Run(0.1f);
		// Twenty bullets end the last stage: Rock3 is gone, three smokes have been made in all,
		// and BridgeRock no longer exists.
		Assert.Equal((0, 3), (Count("Rock3(Clone)"), Count("Smoke(Clone)")));
		Assert.Null(GameObject.Find("BridgeRock"));

		Host.Trigger(body, Make("Stop", "Freeze"));
		Host.Frame();
		// A Freeze trigger on the bridge locks its Rigidbody fully, removes PlayerClip, and makes
		// the stone ignore collisions with FinalStone.
		Assert.Equal(RigidbodyConstraints.FreezeAll, body.GetComponent<Rigidbody>().constraints);
		Assert.Null(GameObject.Find("PlayerClip"));
		Assert.True(Physics.GetIgnoreCollision(tail.GetComponent<Collider>(), GameObject.Find("FinalStone").GetComponent<Collider>()));
	}

	[Fact]
	public void BridgeRockIsAbsentFromCheckpointThree ()
	{
		// Set before the scene is built, so the bridge rock removes itself and never spawns Rock1.
		PlayerPrefs.SetInt("Checkpoint", 3);
		Bridge();
		Host.Frame();
		Assert.Null(GameObject.Find("BridgeRock"));
		Assert.Equal(0, Count("Rock1(Clone)"));
	}
}
