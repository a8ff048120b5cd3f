// Starts the game as the engine would. Scenes are not written: this registers a builder under
// each level name that the scripts load, making only the objects those scripts need, with blank
// skins and textures. Then it plays through as a new player does, by clicks on the buttons that
// the screens draw, and prints what the scripts computed at each step.
using System;
using UnityEngine;

static class Program
{
	static void Main ()
	{
		Host.Reset();
		Host.Layer("Ground", 8);
		Host.Register("00.MainTitle", () => new GameObject("Menu").AddComponent<menu>().MenuSkin = Skin());
		Host.Register("01.LoadScene", () =>
		{
			var load = new GameObject("LoadScreen").AddComponent<pantallacarga>();
			load.MenuSkin = Skin();
			load.npartida = load.cpartida = load.volver = load.Background = Blank();
		});
		Host.Register("Level01", Level01);

		Host.Load("00.MainTitle");
		Host.Frame();
		Show("title menu");
		Step("Play");
		Step("New game");
		Step("Yes");

		// The elevator rises with the player on it while the radio messages play.
		float start = Time.time;
		foreach (float at in new[] { 1.5f, 7.5f, 13.5f, 20.5f, 27f })
		{
			Host.Run(at - (Time.time - start));
			Show($"intro at {at} s");
		}

		// The player walks off the platform and out of the intro trigger.
		Host.Axis("Horizontal", 1);
		Host.Run(1);
		Host.Axis("Horizontal", 0);
		Host.Trigger(GameObject.Find("Player"), GameObject.Find("Intro"), "Exit");
		Host.Run(1);
		Show("out of the intro");
	}

	static void Step (string button)
	{
		Host.Click(button);
		Host.Frame();
		Host.Frame();
		Show($"after \"{button}\"");
	}

	static void Show (string step)
	{
		Console.WriteLine($"-- {step}: level {Application.loadedLevelName}, {Time.time:F2} s");
		foreach (Drawing drawing in Host.Drawings)
			if (drawing.text != null)
				Console.WriteLine($"   {drawing.kind}: {drawing.text}");
		if (Application.loadedLevelName != "Level01")
			return;
		Console.WriteLine($"   saved: vida {PlayerPrefs.GetFloat("vida")}, agua {PlayerPrefs.GetFloat("agua")}, " +
			$"weapon {PlayerPrefs.GetString("actualWeapon")}, ammo {PlayerPrefs.GetInt("ammo")}, " +
			$"position {PlayerPrefs.GetFloat("positionX")}/{PlayerPrefs.GetFloat("positionY")}, " +
			$"Checkpoint {PlayerPrefs.GetInt("Checkpoint")}, GameIntro {PlayerPrefs.GetInt("GameIntro")}");
		Console.WriteLine($"   player {GameObject.Find("Player").transform.position} (health {Vida.vida}, water {Agua.agua}, " +
			$"moving {PlayerMovement.Moving}), platform {GameObject.Find("BunkerPlatform").transform.position}, " +
			$"camera {Camera.main.transform.position}, intro {L1_Intro.OnIntro}");
	}

	static void Level01 ()
	{
		GameObject player = Make("Player", "Player", 0, 0);
		player.AddComponent<PlayerMovement>();
		player.AddComponent<SaveScript>();
		player.AddComponent<Vida>();
		player.AddComponent<Agua>();
		player.AddComponent<PlayerMoveCameraPosY>();

		// The platform starts a metre under the player's saved start.
		GameObject platform = Make("BunkerPlatform", "Untagged", -12.17f, -77.55f);

		// The camera starts 4.2 over the platform, which it tracks during the intro.
		GameObject camera = Make("Main Camera", "MainCamera", 0, 0);
		camera.transform.position = new Vector3(-12.17f, -73.35f, -20);
		camera.AddComponent<Camera>();
		camera.AddComponent<Animator>();
		var follow = camera.AddComponent<CameraFollowPlayer>();
		follow.PlayerXPosition = player.transform;
		follow.L1_Platform_Intro = platform.transform;

		GameObject intro = Make("Intro", "Untagged", -12, -40);
		intro.GetComponent<Collider>().isTrigger = true;
		var elevator = intro.AddComponent<L1_Intro>();
		elevator.BunkerFull = Make("BunkerFull", "Untagged", -12, 0);
		elevator.BunkerHalf = Make("BunkerHalf", "Untagged", -12, 0);
		elevator.GroundFront = Make("GroundFront", "ground", 0, -1);
		elevator.GroundBack = Make("GroundBack", "ground", 0, -1);
		elevator.BunkerPlatform = platform;
		elevator.Player = player;
		elevator.Music = new GameObject("Music").AddComponent<AudioSource>();
		elevator.ElevatorSnd = new GameObject("ElevatorSnd").AddComponent<AudioSource>();
		elevator.IntroSkin = Skin();
		elevator.AbeFace = Blank();

		var game = new GameObject("Game");
		game.AddComponent<GameOver>().GOSkin = Skin();
		game.AddComponent<Level01Win>().winSkin = Skin();
		game.AddComponent<LevelComplete>();
		game.AddComponent<EnemyCount>();
		game.AddComponent<NumberOfKills>();

		// The boss's water, which Level01Win watches for the win.
		var boss = game.AddComponent<WormWater>();
		boss.BlueBar = boss.RedBar = boss.BossIcon = Blank();
		boss.DronBoss = Host.Prefab("DronBoss");
		boss.spawnPoint1 = boss.spawnPoint2 = game.transform;
	}

	static GameObject Make (string name, string tag, float x, float y)
	{
		var made = new GameObject(name) { tag = tag };
		made.transform.position = new Vector3(x, y, 0);
		made.AddComponent<Collider>();
		return made;
	}

	static GUISkin Skin () => new GUISkin { customStyles = new[] { new GUIStyle { name = "FacedBox" } } };

	static Texture2D Blank () => new Texture2D(1, 1);
}
