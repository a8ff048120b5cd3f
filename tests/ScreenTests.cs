/*
 * Tests that drive the game's menu, load, game-over, win, credits and exit screens through a
 * simulated host. Each test registers a scene builder under a level name, loads it, advances
 * frames or time, clicks buttons by their label and then checks the loaded level name, PlayerPrefs
 * values, Time.timeScale and the drawn GUI text. State carries between steps through PlayerPrefs
 * and static fields such as LevelComplete.LevelCompleted and WormWater's values. WinLevel builds
 * the win scenario that two tests share.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ScreenTests : Play
{
	/// <summary>
	/// Both texts are kept as constants so the "shown" and "not shown" checks compare against
	/// exactly the same string.
	/// </summary>
	const string NewGameWarning = "All progress data will be deleted. Are you sure? Press 'Yes' to start a new game.";
	const string WinText = "Congratulations! you finished the demo. You win!!!";

	[Fact]
	public void TitleMenuPlaysOrQuitsScaledToTheScreen ()
	{
		Host.Register("00.MainTitle", () => Add<menu>(new GameObject("Menu")));
		Screen.width = 600;
		Screen.height = 400;
		Host.Load("00.MainTitle");
		Host.Frame();
		// The 150-wide button is centred on the 600-wide screen: (600 - 150) / 2 = 225.
		Assert.Equal(new Rect(225, 150, 150, 75), Host.Drawings.Find(d => d.text == "Play").rect);
		Assert.Equal(30, GUI.skin.button.fontSize);

		Click("Play");
		Assert.Equal("01.LoadScene", Application.loadedLevelName);

		Host.Load("00.MainTitle");
		Host.Frame();
		Click("Exit");
		Assert.True(Host.HasQuit);
	}

	[Fact]
	public void NewGameFromTheLoadScreenWritesTheNewGameValues ()
	{
		Host.Register("01.LoadScene", () => Add<pantallacarga>(new GameObject("Load")));
		// Non-zero values are stored first, so the later asserts that they are 0 prove the new
		// game resets them rather than leaving defaults.
		PlayerPrefs.SetInt("Checkpoint", 3);
		PlayerPrefs.SetInt("GameIntro", 1);
		Host.Load("01.LoadScene");
		Host.Frame();
		Click("New game");
		Assert.True(Shows(NewGameWarning));
		Click("Yes");

		Assert.Equal("Level01", Application.loadedLevelName);
		Assert.Equal(100, PlayerPrefs.GetFloat("vida"));
		Assert.Equal(100, PlayerPrefs.GetFloat("agua"));
		Assert.Equal("Gun", PlayerPrefs.GetString("actualWeapon"));
		Assert.Equal(0, PlayerPrefs.GetInt("ammo"));
		Assert.Equal(-12.17f, PlayerPrefs.GetFloat("positionX"));
		Assert.Equal(-76.55f, PlayerPrefs.GetFloat("positionY"));
		Assert.Equal(0, PlayerPrefs.GetInt("Checkpoint"));
		Assert.Equal(0, PlayerPrefs.GetInt("GameIntro"));
	}

	[Fact]
	public void LoadScreenNoGoesBackContinueKeepsTheSaveAndBackLeaves ()
	{
		Host.Register("01.LoadScene", () => Add<pantallacarga>(new GameObject("Load")));
		// A health value unlike the new-game value of 100, so keeping 42 after Continue shows the
		// save was not overwritten.
		PlayerPrefs.SetFloat("vida", 42);
		Host.Load("01.LoadScene");
		Host.Frame();
		Click("New game");
		Click("No");
		Host.Frame();
		Assert.False(Shows(NewGameWarning));
		Click("Continue");
		Assert.Equal("Level01", Application.loadedLevelName);
		Assert.Equal(42, PlayerPrefs.GetFloat("vida"));

		Host.Load("01.LoadScene");
		Host.Frame();
		Click("Back");
		Assert.Equal("00.MainTitle", Application.loadedLevelName);
	}

	[Fact]
	public void GameOverComesASecondAfterHealthIsGoneAndRetryOrMenuLeave ()
	{
		Host.Register("Level01", () =>
		{
			Add<GameOver>(new GameObject("GameOver"));
			Player().AddComponent<Vida>();
		});
		// With health at 0, Game Over must not appear by 0.9 s but must appear by 1.1 s, so the
		// delay lies between the two.
		PlayerPrefs.SetFloat("vida", 0);
		Host.Load("Level01");
		Host.Run(0.9f);
		Assert.False(Shows("Game Over"));
		Assert.Equal(1, Time.timeScale);
		Host.Run(0.2f);
		Assert.True(Shows("Game Over"));
		Assert.Equal(0, Time.timeScale);

		Click("Retry");
		Assert.Equal("Level01", Application.loadedLevelName);
		// One frame after the reload lets the new level run before the test checks that time is
		// unpaused.
		Host.Frame();
		Assert.Equal(1, Time.timeScale);
		Assert.False(Shows("Game Over"));

		// Waits past the delay again so Game Over, with its Menu button, is showing before the
		// click.
		Host.Run(1.1f);
		Click("Menu");
		Assert.Equal("00.MainTitle", Application.loadedLevelName);
	}

	// Level01 with the boss's water, the win screen and a player who stands by the stunned worm.
	static GameObject WinLevel ()
	{
		// Assigned inside the builder, so it is only set once Host.Load runs the registered scene.
		GameObject worm = null;
		Host.Register("Level01", () =>
		{
			GameObject player = Player();
			player.AddComponent<PlayerMovement>();
			player.AddComponent<PlayerSuckWormWater>();
			player.AddComponent<Agua>();
			worm = Make("WormBody", "Worm");
			var game = new GameObject("Game");
			Add<Level01Win>(game);
			Add<GameOver>(game);
			game.AddComponent<LevelComplete>();
			Add<WormWater>(game).DronBoss = Make("DronBoss", prefab: true);
		});
		// Set to true before loading, so the assert after the first frame proves that loading the
		// level clears it.
		LevelComplete.LevelCompleted = true;
		Host.Load("Level01");
		Host.Frame();
		Assert.False(LevelComplete.LevelCompleted);
		// The worm is given water and zero life, and the player is held in its trigger for 0.6 s
		// to drain the boss.
		WormWater.wormWater = 10;
		WormWater.wormLife = 0;
		Host.Trigger(GameObject.Find("Player"), worm, "Stay");
		Host.Run(0.6f);
		return worm;
	}

	[Fact]
	public void DrainingTheBossWinsAndANewGameRestartsTheLevel ()
	{
		WinLevel();
		Assert.True(LevelComplete.LevelCompleted);
		Assert.Equal(0, Time.timeScale);
		Assert.True(Shows(WinText));

		// On the win screen, Retry opens the choices that include "Start new game" and "Continue
		// from last checkpoint".
		Click("Retry");
		Click("Start new game");
		Assert.True(Shows("All progress data will be deleted. Are you sure?"));
		// These are written after the warning appears but before Yes, so the zeros checked below
		// must come from the reset.
		PlayerPrefs.SetInt("Checkpoint", 3);
		PlayerPrefs.SetInt("GameIntro", 1);
		Click("Yes");
		Assert.Equal("Level01", Application.loadedLevelName);
		Assert.Equal(100, PlayerPrefs.GetFloat("vida"));
		Assert.Equal(100, PlayerPrefs.GetFloat("agua"));
		Assert.Equal("Gun", PlayerPrefs.GetString("actualWeapon"));
		Assert.Equal(-12.17f, PlayerPrefs.GetFloat("positionX"));
		Assert.Equal(-76.55f, PlayerPrefs.GetFloat("positionY"));
		Assert.Equal(0, PlayerPrefs.GetInt("Checkpoint"));
		Assert.Equal(0, PlayerPrefs.GetInt("GameIntro"));
		Assert.False(LevelComplete.LevelCompleted);
		Host.Frame();
		Assert.Equal(1, Time.timeScale);
		Assert.False(Shows(WinText));
	}

	[Fact]
	public void WinScreenChoicesGoBackContinueOrLeaveForTheMenu ()
	{
		WinLevel();
		Click("Retry");
		Click("Start new game");
		Click("No");
		Host.Frame();
		Assert.True(Shows("Continue from last checkpoint"));
		Click("Back");
		Host.Frame();
		Assert.True(Shows(WinText));
		Click("Retry");
		// Set just before Continue so the unchanged 42 shows the save is kept.
		PlayerPrefs.SetFloat("vida", 42);
		Click("Continue from last checkpoint");
		Assert.Equal("Level01", Application.loadedLevelName);
		Assert.Equal(42, PlayerPrefs.GetFloat("vida"));

		WinLevel();
		Click("Menu");
		Assert.False(LevelComplete.LevelCompleted);
		Assert.Equal("00.MainTitle", Application.loadedLevelName);
	}

	[Fact]
	public void CreditsScrollEachLabelInTurnAndLoop ()
	{
		// Reflection stores each name in the GameCredits field of the same name, so every label's
		// text shows which field it came from.
		var names = new[] { "Story", "Game", "Programming", "Concept", "Level", "Art2D", "Art3D", "Sound", "Music", "Advisers" };
		Host.Scene(() =>
		{
			var credits = Add<GameCredits>(new GameObject("Credits"));
			foreach (string name in names)
				typeof(GameCredits).GetField(name).SetValue(credits, name);
		});
		var order = new List<string>();
		var shown = new HashSet<string>();
		float storyX = float.MaxValue;
		// Up to 1000 frames of 0.1 s each; 11 entries are the ten names plus "Story" again, which
		// proves the credits loop.
		for (int frame = 0; frame < 1000 && order.Count < 11; frame++)
		{
			Host.Frame(0.1f);
			var now = new HashSet<string>();
			foreach (Drawing d in Host.Drawings)
				if (d.kind == "Label")
				{
					now.Add(d.text);
					// shown holds only the previous frame's labels, so a label is recorded each
					// time it newly appears, including its second appearance.
					if (!shown.Contains(d.text))
						order.Add(d.text);
					// While "Story" is the only entry recorded, its x must drop every frame, which
					// proves it scrolls to the left.
					if (d.text == "Story" && order.Count == 1)
					{
						Assert.True(d.rect.x < storyX);
						storyX = d.rect.x;
					}
				}
			shown = now;
		}
		Assert.Equal(new List<string>(names) { "Story" }, order);
	}

	[Fact]
	public void EscapeQuits ()
	{
		Host.Scene(() => new GameObject("Exit").AddComponent<Exit>());
		Host.Frame();
		// The scene must not quit before Escape is pressed.
		Assert.False(Host.HasQuit);
		Host.Press(KeyCode.Escape);
		Host.Frame();
		Assert.True(Host.HasQuit);
	}
}
