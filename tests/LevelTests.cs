/*
 * Checks Level01's flow: the elevator intro, checkpoints with load and retry, the camera limits,
 * the paused area dialogues, the event talks, and the player's save, walking and area flags.
 * Intro, Enter, Talk and Talks build the scene a test needs through Host and keep its parts in the
 * instance fields. Each test then drives those parts with runs, triggers and button presses. Talk
 * and SkipTalk hold the shared dialogue checks: the game pauses, takes its input after the first
 * second and resumes at the end. Saved state goes through PlayerPrefs, which the tests set before
 * building a scene and read afterwards.
 */
using UnityEngine;
using Xunit;

public class LevelTests : Play
{
	/// <summary>
	/// Filled by the scene builders below and read by the test bodies.
	/// </summary>
	GameObject player, platform, camera, intro, area, critterPrefab, dronePrefab;
	L1_Intro elevator;

	// The elevator intro as Level01 holds it: the player on the platform, the camera over them.
	void Intro (float platformY)
	{
		// The player starts one unit above the platform at x -12, and the camera 4.2 above it at z
		// -20.
		Host.Scene(() =>
		{
			player = Player(-12, platformY + 1);
			player.AddComponent<PlayerMoveCameraPosY>();
			platform = Make("BunkerPlatform", "Untagged", -12, platformY);
			camera = Make("Main Camera", "MainCamera");
			camera.transform.position = new Vector3(-12, platformY + 4.2f, -20);
			camera.AddComponent<Camera>();
			var follow = camera.AddComponent<CameraFollowPlayer>();
			follow.PlayerXPosition = player.transform;
			follow.L1_Platform_Intro = platform.transform;
			intro = Make("Intro");
			elevator = Add<L1_Intro>(intro);
			// Empty objects whose active state the tests read.
			elevator.BunkerFull = new GameObject("BunkerFull");
			elevator.BunkerHalf = new GameObject("BunkerHalf");
			elevator.GroundFront = new GameObject("GroundFront");
			elevator.GroundBack = new GameObject("GroundBack");
			elevator.BunkerPlatform = platform;
			elevator.Player = player;
			elevator.Music = new GameObject("Music").AddComponent<AudioSource>();
			elevator.ElevatorSnd = new GameObject("ElevatorSnd").AddComponent<AudioSource>();
		});
		// One frame so the scripts start before the test reads anything.
		Host.Frame();
	}

	[Fact]
	public void FreshGameRidesTheElevatorWithRadioMessagesUntilThePlayerLeaves ()
	{
		Intro(-29);
		// With no saved keys the intro runs: half bunker shown, full bunker hidden, elevator sound
		// on.
		Assert.True(L1_Intro.OnIntro);
		Assert.True(elevator.ElevatorSnd.isPlaying);
		Assert.False(elevator.BunkerFull.activeInHierarchy);
		Assert.True(elevator.BunkerHalf.activeInHierarchy);
		// The player's height over the platform must stay the same during the ride.
		float riding = player.transform.position.y - platform.transform.position.y;

		Host.Run(1);
		Assert.True(ShowsStart("Jacob? Can you hear me?"));
		// After one second the platform is at -29 + 2.9 × 1.02 ≈ -26.04.
		Assert.Equal(-29 + 2.9f * 1.02f, platform.transform.position.y, 0.01f);
		Assert.Equal(riding, player.transform.position.y - platform.transform.position.y, 0.001f);
		// The messages start at about 1, 7, 13 and 20 s; by 26 s none is drawn, the platform is at
		// 0 and the player has no parent.
		Host.Run(6);
		Assert.True(ShowsStart("Just a quick advice"));
		Host.Run(6);
		Assert.True(ShowsStart("Keep an eye on your water tanks."));
		Host.Run(7);
		Assert.True(ShowsStart("Move as fast as you can"));
		Host.Run(6);
		Assert.Empty(Host.Drawings);
		Assert.Equal(0, platform.transform.position.y);
		Assert.Null(player.transform.parent);

		// Leaving the intro trigger ends it, saves GameIntro 1 with position (0, 0), and switches
		// to the music and the full bunker.
		Host.Trigger(player, intro, "Exit");
		Host.Frame();
		Assert.False(L1_Intro.OnIntro);
		Assert.Equal(1, PlayerPrefs.GetInt("GameIntro"));
		Assert.Equal(0, PlayerPrefs.GetFloat("positionX"));
		Assert.Equal(0, PlayerPrefs.GetFloat("positionY"));
		Assert.True(elevator.Music.isPlaying);
		Assert.False(elevator.ElevatorSnd.isPlaying);
		Assert.True(elevator.BunkerFull.activeInHierarchy);
	}

	[Fact]
	public void LaterLoadsSkipTheIntroWithThePlatformUpAndTheMusicOn ()
	{
		// Either saved key skips the intro; DeleteAll runs first so each pass has only one of
		// them.
		foreach (string key in new[] { "GameIntro", "Checkpoint" })
		{
			PlayerPrefs.DeleteAll();
			PlayerPrefs.SetInt(key, 1);
			Intro(-29);
			Host.Run(2);
			Assert.False(L1_Intro.OnIntro);
			Assert.Equal(0, platform.transform.position.y);
			Assert.True(elevator.Music.isPlaying);
			Assert.False(elevator.BunkerHalf.activeInHierarchy);
			Assert.Empty(Host.Drawings);
		}
	}

	[Fact]
	public void CheckpointSavesThePlayerAndContinueStartsFromIt ()
	{
		GameObject checkpoint = null;
		PlayerPrefs.SetFloat("vida", 80);
		PlayerPrefs.SetFloat("agua", 60);
		PlayerPrefs.SetFloat("positionX", 5);
		PlayerPrefs.SetFloat("positionY", 1);
		// The prefs are set before Level01 loads, and Load builds its scene through this
		// registered callback.
		Host.Register("Level01", () =>
		{
			player = Player();
			player.AddComponent<SaveScript>();
			player.AddComponent<Vida>();
			player.AddComponent<Agua>();
			Add<GameOver>(new GameObject("GameOver"));
			checkpoint = Make("Checkpoint");
			checkpoint.AddComponent<Checkpoint>().checkpointNumber = 2;
			Add<CheckpointMessage>(new GameObject("Message"));
		});
		Host.Load("Level01");
		Host.Frame();
		// The first frame puts the player and both meters at the saved values.
		Assert.Equal(new Vector3(5, 1, 0), player.transform.position);
		Assert.Equal(80, Vida.vida);
		Assert.Equal(60, Agua.agua);

		// Checkpoint 2 then saves vida 50, the unchanged agua 60 and position (7, 2).
		Vida.vida = 50;
		player.transform.position = new Vector3(7, 2, 0);
		Host.Trigger(player, checkpoint);
		Host.Frame();
		Assert.True(Shows("Checkpoint"));
		Assert.Equal(2, PlayerPrefs.GetInt("Checkpoint"));
		Assert.Equal(50, PlayerPrefs.GetFloat("vida"));
		Assert.Equal(60, PlayerPrefs.GetFloat("agua"));
		Assert.Equal(7, PlayerPrefs.GetFloat("positionX"));
		Assert.Equal(2, PlayerPrefs.GetFloat("positionY"));

		// A fatal hit while still inside: Retry starts where and as the player entered.
		Vida.vida = 0;
		Agua.agua = 20;
		player.transform.position = new Vector3(8, 3, 0);
		// Retry is clicked 1.1 s after vida reaches 0; the position (8, 3) and agua 20 at the time
		// of death give way to the checkpoint's values.
		Host.Run(1.1f);
		Click("Retry");
		Host.Frame();
		Assert.Equal(new Vector3(7, 2, 0), player.transform.position);
		Assert.Equal(50, Vida.vida);
		Assert.Equal(60, Agua.agua);
		// With vida back at 50, Game Over must not show again.
		Host.Run(1.1f);
		Assert.False(Shows("Game Over"));

		// A second visit that ends in an exit leaves the checkpoint unfindable by name; its
		// message is still drawn 1.8 s later and gone 0.2 s after that.
		Host.Trigger(player, checkpoint);
		Host.Frame();
		Host.Trigger(player, checkpoint, "Exit");
		Host.Frame();
		Assert.Null(GameObject.Find("Checkpoint"));
		Host.Run(1.8f);
		Assert.True(Shows("Checkpoint"));
		Host.Run(0.2f);
		Assert.False(Shows("Checkpoint"));
	}

	[Fact]
	public void CameraFollowsThePlayerAndRisesAndSinksWithinItsLimits ()
	{
		Host.Scene(() =>
		{
			player = Player();
			player.AddComponent<PlayerMoveCameraPosY>();
			camera = Make("Main Camera", "MainCamera");
			camera.transform.position = new Vector3(0, 4.2f, -20);
			camera.AddComponent<Camera>();
			camera.AddComponent<CameraFollowPlayer>().PlayerXPosition = player.transform;
		});
		Host.Frame();
		// After 1 s the camera is at x 10, y -0.8 within Near's 0.01, and 2 s later within 0.11 of
		// -3.8.
		player.transform.position = new Vector3(10, -8, 0);
		Host.Run(1);
		Assert.Equal(new Vector3(10, -0.8f, -20), camera.transform.position, Near);
		Host.Run(2);
		Assert.Equal(-3.8f, camera.transform.position.y, 0.11f);
		// Far below or far above, the camera stops exactly at its lower limit -9.21 or its upper
		// limit 4.2.
		player.transform.position = new Vector3(10, -50, 0);
		Host.Run(3);
		Assert.Equal(-9.21f, camera.transform.position.y);
		player.transform.position = new Vector3(10, 10, 0);
		Host.Run(4);
		Assert.Equal(4.2f, camera.transform.position.y);
	}

	/// <summary>
	/// Vector comparer for Assert.Equal: two points match when they are less than 0.01 apart.
	/// </summary>
	static readonly System.Func<Vector3, Vector3, bool> Near = (a, b) => Vector3.Distance(a, b) < 0.01f;

	[Fact]
	public void CameraTracksTheIntroPlatformThenTheSlopeAndItsLowerLimit ()
	{
		Intro(-29);
		Host.Run(2);
		// During the intro the camera holds 4.2 above the platform, within 0.15.
		Assert.Equal(platform.transform.position.y + 4.2f, camera.transform.position.y, 0.15f);

		Host.Trigger(player, intro, "Exit");
		// The parent is cleared by hand after the exit; at x 727.5 the lower limit is -9.21 + 25.5
		// × 0.09137255 ≈ -6.88, and at x 800 it is -4.55.
		player.transform.parent = null;
		player.transform.position = new Vector3(727.5f, -50, 0);
		Host.Run(3);
		Assert.Equal(-9.21f + 25.5f * 0.09137255f, camera.transform.position.y, 0.0002f);
		player.transform.position = new Vector3(800, -50, 0);
		Host.Run(0.04f);
		Assert.Equal(-4.55f, camera.transform.position.y);
	}

	// A scene with the dialogue on an area, and the player entering it.
	void Enter<T> () where T : MonoBehaviour, new()
	{
		Host.Scene(() =>
		{
			player = Player();
			area = Make("Area");
			Add<T>(area);
			// Halo is what the bridge-rock test later checks.
			area.AddComponent<Halo>();
		});
		Host.Frame();
		// The player enters after the scene's first frame has run.
		Host.Trigger(player, area);
	}

	// Enters the dialogue's trigger, waits out the first second and reads every message with FIRE.
	void Talk<T> (int messages, string first) where T : MonoBehaviour, new()
	{
		Enter<T>();
		// At 0.9 s the first message is up with the game paused, and a FIRE press has not moved
		// past it; the continue prompt appears only at 1 s.
		Host.Run(0.9f);
		Press("Fire1");
		Assert.Equal(0, Time.timeScale);
		Assert.True(ShowsStart(first));
		Assert.False(Shows("Press FIRE to continue"));
		Host.Run(0.1f);
		Assert.True(Shows("Press FIRE to continue"));
		// messages - 1 presses reach the last message, drawn as exactly four items without the
		// first text; one more press resumes the game and clears them.
		for (int i = 1; i < messages; i++)
			Press("Fire1");
		Host.Frame();
		Assert.True(Host.Drawings.Count == 4 && !ShowsStart(first));
		Press("Fire1");
		Host.Frame();
		Assert.Equal(1, Time.timeScale);
		Assert.Empty(Host.Drawings);
		// Entering the area again does not pause a second time.
		Host.Trigger(player, area);
		Host.Frame();
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void AreaDialoguesPauseOnceAndAdvanceWithFireAfterOneSecond ()
	{
		// Message counts per dialogue: 2, 3, 4, 9 and 6.
		Talk<L1_FallingRockIns>(2, "Look, there are some rocks in the ceiling.");
		Talk<FirtsWormInstructions>(3, "Our radars have spotted something big");
		Talk<GiantWormPassed>(4, "That was a giant worm!");
		Talk<BossInstructions>(9, "Our radars have found another giant worm.");
		Talk<BridgeRockInstructions>(6, "It seems that your path is blocked.");
	}

	[Fact]
	public void DialoguesSkipWithJumpAndTakeTheTouchButtons ()
	{
		Enter<FirtsWormInstructions>();
		Host.Frame();
		// A FireButton touch in the first frame does not advance, since after 1 s the first
		// message is still shown; the next touch moves on and JumpButton closes it.
		Host.Touch("FireButton");
		Host.Run(1);
		Assert.True(ShowsStart("Our radars have spotted"));
		Host.Touch("FireButton");
		Host.Frame();
		Assert.True(ShowsStart("We don't know what it is"));
		Host.Touch("JumpButton");
		Host.Frame();
		Assert.Equal(1, Time.timeScale);
		Assert.Empty(Host.Drawings);

		Talk<GiantWormPassed>(4, "That was a giant worm!");
		// For the boss dialogue, Jump after its first second resumes the game at once.
		Enter<BossInstructions>();
		Host.Run(1);
		Press("Jump");
		Assert.Equal(1, Time.timeScale);
		Assert.Empty(Host.Drawings);
	}

	[Fact]
	public void BridgeRockTalkGlowsThreeSecondsAndIsGoneAtCheckpointThree ()
	{
		Talk<BridgeRockInstructions>(6, "It seems that your path is blocked.");
		var halo = area.GetComponent<Halo>();
		Assert.True(halo.enabled);
		// The halo stays on and the area exists through 2.9 s; by 3.1 s the area is destroyed.
		Host.Run(2.9f);
		Assert.True(halo.enabled && area != null);
		Host.Run(0.2f);
		Assert.True(area == null);

		// With Checkpoint 3 saved, the bridge-rock area is gone after its first frame.
		PlayerPrefs.SetInt("Checkpoint", 3);
		Host.Scene(() => Add<BridgeRockInstructions>(area = Make("Area")).gameObject.AddComponent<Halo>());
		Host.Frame();
		Assert.True(area == null);
	}

	// The start area, the three event talks and the counters they read.
	void Talks ()
	{
		Host.Scene(() =>
		{
			// Stage makes the Ground that the drone test hits; the three talk scripts share one
			// object with NumberOfKills and EnemyCount.
			Stage();
			player = Player();
			area = Make("StartArea");
			area.AddComponent<PlayerOnStartArea>();
			var talks = new GameObject("Talks");
			Add<L1_FirstEnemyTalk>(talks);
			Add<L1_FirstDronTalk>(talks);
			Add<L1_FirtsTitanMessages>(talks);
			talks.AddComponent<NumberOfKills>();
			talks.AddComponent<EnemyCount>();
			critterPrefab = CritterPrefab();
			dronePrefab = DronePrefab<DronBehaviour>();
		});
		Host.Frame();
	}

	void SkipTalk (string first)
	{
		// Expects a paused game showing that talk, then closes it with Jump after one second.
		Assert.Equal(0, Time.timeScale);
		Assert.True(ShowsStart(first));
		Host.Run(1);
		Press("Jump");
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void FirstKillFirstDroneAndFirstTitanPauseForTheirTalks ()
	{
		Talks();
		// The player is in the start area before the critter dies; its talk comes between 0.9 and
		// 1.1 s after the blast.
		Host.Trigger(player, area);
		GameObject critter = Spawn(critterPrefab, 3);
		Host.Frame();
		Host.Trigger(critter, Make("Blast", "Explosion"));
		Host.Run(0.9f);
		Assert.Equal(1, Time.timeScale);
		Host.Run(0.2f);
		SkipTalk("What was that thing?!");

		GameObject drone = Spawn(dronePrefab, 5, 5);
		Host.Frame();
		// The drone's health is lowered before the bullet hit; after the ground collision, two
		// frames pass before its talk is expected.
		drone.GetComponent<DronBehaviour>().DronHealth = 10;
		Host.Collide(drone, Make("Shot", "Bullet"), Vector3.right);
		Host.Frame();
		Host.Collide(drone, GameObject.Find("Ground"), Vector3.up);
		Host.Frame();
		Host.Frame();
		SkipTalk("What was one of our drones doing out here?");

		// The Titan's own script is not among the scripts: its death is counted here.
		EnemyCount.DeadTitans++;
		// The titan talk follows within 1.1 s of the counter change.
		Host.Run(1.1f);
		SkipTalk("Was it another of your specimens?");
	}

	[Fact]
	public void EventTalksWaitForTheStartAreaAndSkipPastTheirCheckpoints ()
	{
		PlayerPrefs.SetInt("Checkpoint", 2);
		Talks();
		NumberOfKills.Kills = 1;
		EnemyCount.DeadDrones = 1;
		EnemyCount.DeadTitans = 1;
		// With Checkpoint 2 and all three counters set, nothing pauses for 2 s while the player is
		// outside the start area; once inside, the first-kill talk shows within 1.1 s.
		Host.Run(2);
		Assert.Equal(1, Time.timeScale);
		Host.Trigger(player, area);
		Host.Run(1.1f);
		SkipTalk("What was that thing?!");
	}

	[Fact]
	public void PlayerStartsFromTheSaveWalksAndKnowsItsAreas ()
	{
		var areas = new GameObject[4];
		PlayerPrefs.SetFloat("vida", 70);
		PlayerPrefs.SetFloat("agua", 40);
		NumberOfKills.Kills = 5;
		Host.Scene(() =>
		{
			player = Player();
			player.AddComponent<PlayerMovement>();
			player.AddComponent<Vida>();
			player.AddComponent<Agua>();
			player.AddComponent<NumberOfKills>();
			areas[0] = Make("Worms", "WormArea");
			areas[1] = Make("Boss", "BossArea");
			areas[2] = Make("Start");
			areas[2].AddComponent<PlayerOnStartArea>();
			areas[3] = Make("Inside");
			areas[3].AddComponent<PlayerOnInterior>();
		});
		Host.Frame();
		// The first frame loads vida 70 and agua 40 from the save and sets Kills from 5 back to 0.
		Assert.Equal(70, Vida.vida);
		Assert.Equal(40, Agua.agua);
		Assert.Equal(0, NumberOfKills.Kills);

		// Axis 1 held for 1 s moves the player 5 units and sets Moving; axis 0 clears it on the
		// next frame.
		Host.Axis("Horizontal", 1);
		Host.Run(1);
		Assert.True(PlayerMovement.Moving);
		Assert.Equal(5, player.transform.position.x, 0.01f);
		Host.Axis("Horizontal", 0);
		Host.Frame();
		Assert.False(PlayerMovement.Moving);

		// The WormArea and BossArea tags set PlayerMovement's flags, the other two areas set their
		// own scripts' flags, and each exit clears its flag.
		foreach (GameObject a in areas)
			Host.Trigger(player, a);
		Assert.True(PlayerMovement.OnWormArea && PlayerMovement.OnBossArea && PlayerOnStartArea.OnStartArea && PlayerOnInterior.PlayerInside);
		foreach (GameObject a in areas)
			Host.Trigger(player, a, "Exit");
		Assert.False(PlayerMovement.OnWormArea || PlayerMovement.OnBossArea || PlayerOnStartArea.OnStartArea || PlayerOnInterior.PlayerInside);
	}
}
