/*
 * Drives the item, shot, explosion and scenery scripts through small built scenes and checks their
 * timing, placement and random odds. Each test calls Field, which builds the stage and the player,
 * lets a callback add the objects under test, resets Vida.vida and Agua.agua to 100 and runs one
 * frame. The instance fields carry objects from that callback into the test body. Frames and
 * triggers are then fed through Host, and items are counted by the "(Clone)" names that Unity
 * gives instantiated copies. Supplies and NextDrop add the supply spawner and a loop that waits
 * for its next capsule.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class ItemTests : Play
{
	/// <summary>
	/// Set inside the scene callbacks and read afterwards by the test body; xUnit makes a new
	/// instance for each test, so these fields never carry objects between tests.
	/// </summary>
	GameObject player, ground, spawner, crate;

	// A capsule or item rock as its prefab holds it: its particle cloud and the four items.
	static GameObject Crate<T> (string name) where T : MonoBehaviour, new()
	{
		GameObject made = Make(name, prefab: true);
		Child(made, "Cloud").AddComponent<ParticleEmitter>();
		// dynamic lets one builder set the same four item fields on both ItemCapsule and ItemRock,
		// which the MonoBehaviour constraint alone can't reach; a T without those fields fails
		// only when the assignment runs.
		dynamic script = made.AddComponent<T>();
		// Each item prefab carries its kind as both name and tag; Items counts the clones by that
		// name.
		script.HealthItem = Make("Health", "Health", prefab: true);
		script.H2OItem = Make("H2O", "H2O", prefab: true);
		script.MachineGunItem = Make("MachineGun", "MachineGun", prefab: true);
		script.RocketLauncherItem = Make("RocketLauncher", "RocketLauncher", prefab: true);
		return made;
	}

	/// <summary>
	/// Clone counts in the fixed order Health, H2O, MachineGun, RocketLauncher, which the odds
	/// table in the odds test follows index by index.
	/// </summary>
	static int[] Items () =>
		new[] { Count("Health(Clone)"), Count("H2O(Clone)"), Count("MachineGun(Clone)"), Count("RocketLauncher(Clone)") };

	/// <summary>
	/// Stage and the player are made first, so build can already use player and ground.
	/// </summary>
	void Field (Action build)
	{
		Host.Scene(() =>
		{
			ground = Stage();
			player = Player();
			build();
		});
		// Reset after the scene is built and before its first frame, so every test starts with
		// both at 100.
		Vida.vida = Agua.agua = 100;
		Host.Frame();
	}

	void Supplies ()
	{
		Field(() =>
		{
			// The spawner sits at y 20, the height the capsule test later measures its fall from.
			spawner = Make("ItemSpawner", "Untagged", 0, 20);
			var drops = Add<ItemSpawnerBehaviour>(spawner);
			drops.TargetToFollow = player.transform;
			drops.ItemCapsule_GO = Crate<ItemCapsule>("Capsule");
			drops.ItemMessage = "Supplies on the way";
		});
	}

	// Runs until the next capsule drops and gives the time the warning first showed before it.
	static float NextDrop ()
	{
		// Takes the capsule count now and steps single frames until it changes; the 4000-frame cap
		// ends the wait if no capsule ever comes, and warned stays -1 if the message never showed.
		int capsules = Count("Capsule(Clone)");
		float warned = -1;
		for (int i = 0; i < 4000 && Count("Capsule(Clone)") == capsules; i++)
		{
			Host.Frame();
			// Only the first frame with the message is kept, so warned marks when the warning
			// began.
			if (warned < 0 && Shows("Supplies on the way"))
				warned = Time.time;
		}
		return warned;
	}

	[Fact]
	public void SupplyCapsuleDropsAheadOfThePlayerAfterAWarningAndLeavesOneItem ()
	{
		Supplies();
		float warned = NextDrop();
		// The first drop lands between 40 and 60.05 s of game time, the warning began 4 s before
		// it within 0.05 s, and the warning is cleared by the drop frame.
		Assert.InRange(Time.time, 40, 60.05f);
		Assert.Equal(Time.time - 4, warned, 0.05f);
		Assert.False(Shows("Supplies on the way"));
		GameObject capsule = Host.FindAll("Capsule(Clone)")[0];
		// The capsule drops 7 to 15 units ahead of the player in +x; after an ItemClip the next
		// test expects -15 to -7 instead.
		Assert.InRange(capsule.transform.position.x - player.transform.position.x, 7, 15);
		Host.Run(1);
		// One second after the drop the capsule has come down from the spawner's y 20 to 19, with
		// its falling sound on.
		Assert.Equal(19, capsule.transform.position.y, 0.05f);
		Assert.True(Sound("CapsuleFallingSnd").isPlaying);

		// A trigger from an H2O-tagged object must not break the capsule; the two ground triggers
		// in a row check that a repeated hit gives no second item.
		Host.Trigger(capsule, Make("Water", "H2O", 0, -50));
		Host.Trigger(capsule, ground);
		Host.Trigger(capsule, ground);
		Host.Run(0.1f);
		// FindAll keeps only non-zero counts, so {1} means one kind has one clone and the other
		// three none.
		Assert.Equal(new[] { 1 }, Array.FindAll(Items(), n => n > 0));
		// Unity's == reports a destroyed object as null, so this checks that the capsule was
		// destroyed.
		Assert.True(capsule == null);
		Assert.True(GameObject.Find("Cloud").GetComponent<ParticleEmitter>().emit);
		Assert.True(Sound("CapsuleCrashSnd").isPlaying && !Sound("CapsuleFallingSnd").isPlaying);
	}

	[Fact]
	public void SupplyDropsWaitIndoorsFallBehindInItemClipsAndComeEvery20To40Seconds ()
	{
		// Twenty spawners, each with its own capsule name, so their random timings can be told
		// apart and their spread checked.
		var drops = new ItemSpawnerBehaviour[20];
		Field(() =>
		{
			for (int i = 0; i < drops.Length; i++)
			{
				drops[i] = Add<ItemSpawnerBehaviour>(Make("ItemSpawner", "Untagged", 0, 20));
				drops[i].TargetToFollow = player.transform;
				drops[i].ItemCapsule_GO = Make("Capsule" + i, prefab: true);
				drops[i].ItemMessage = "Supplies on the way";
			}
		});
		// 700 frames of 0.1 s keep the player indoors for 70 s, longer than the latest first drop,
		// and no warning or capsule may appear in that time.
		PlayerOnInterior.PlayerInside = true;
		for (int i = 0; i < 700; i++)
		{
			Host.Frame(0.1f);
			Assert.False(Shows("Supplies on the way"));
		}
		Assert.Equal(0, Count("Capsule0(Clone)"));

		PlayerOnInterior.PlayerInside = false;
		// Only spawner 0 touches the ItemClip, so only Capsule0 is checked for the
		// behind-the-player position.
		Host.Trigger(drops[0].gameObject, Make("Clip", "ItemClip"));
		// Drop times are measured from here, so the 70 indoor seconds must not count toward the
		// first 40 to 60 s wait.
		float outdoors = Time.time;
		var first = new float[drops.Length];
		var gaps = new float[drops.Length];
		// 1050 frames of 0.1 s give 105 s, enough for a first drop by 60 s and a second up to 40 s
		// later; a zero in first or gaps means not yet seen.
		for (int i = 0; i < 1050; i++)
		{
			Host.Frame(0.1f);
			for (int k = 0; k < drops.Length; k++)
			{
				int capsules = Count("Capsule" + k + "(Clone)");
				// The first frame a count reaches one or two is kept: a first clone at 47.3 s and
				// a second at 78.1 s give first 47.3 and gap 30.8.
				if (capsules == 1 && first[k] == 0)
					first[k] = Time.time - outdoors;
				if (capsules == 2 && gaps[k] == 0)
					gaps[k] = Time.time - outdoors - first[k];
			}
		}
		Assert.InRange(Host.FindAll("Capsule0(Clone)")[0].transform.position.x - player.transform.position.x, -15, -7);
		// Beyond every value falling in its range, the Min and Max checks require the twenty
		// values to spread across it rather than repeat one value.
		Assert.All(first, t => Assert.InRange(t, 40, 60.1f));
		Assert.True(first.Min() < 45 && first.Max() > 55);
		Assert.All(gaps, t => Assert.InRange(t, 19.9f, 40.1f));
		Assert.True(gaps.Min() < 25 && gaps.Max() > 35);
	}

	[Fact]
	public void ItemsFavourHealthAndWaterWhenEitherIsAt30OrLess ()
	{
		// Expected share of each kind in Items order, read as weights: a need at 30 or less
		// triples its own kind, so Health at 30 gives 3:1:1:1, a 3/6 share, and both at 20 give
		// 3:3:1:1, a 3/8 share each.
		var needs = new (float vida, float agua, double[] odds)[]
		{
			(100, 100, new[] { 1 / 4.0, 1 / 4.0, 1 / 4.0, 1 / 4.0 }),
			(30, 100, new[] { 3 / 6.0, 1 / 6.0, 1 / 6.0, 1 / 6.0 }),
			(100, 30, new[] { 1 / 6.0, 3 / 6.0, 1 / 6.0, 1 / 6.0 }),
			(20, 20, new[] { 3 / 8.0, 3 / 8.0, 1 / 8.0, 1 / 8.0 }),
		};
		// Both crate scripts go through the same four needs, and each pass builds a fresh scene.
		foreach (bool capsules in new[] { true, false })
			foreach (var need in needs)
			{
				Field(() => crate = capsules ? Crate<ItemCapsule>("Crate") : Crate<ItemRock>("Crate"));
				// Set after Field, since Field resets both to 100.
				Vida.vida = need.vida;
				Agua.agua = need.agua;
				// 800 crates one unit apart along x; with the 0.04 tolerance a 1/4 share must come
				// out between 168 and 232 items.
				var crates = new GameObject[800];
				for (int i = 0; i < crates.Length; i++)
					crates[i] = Spawn(crate, i);
				// One frame so the spawned crates run before any ground hit.
				Host.Frame();
				foreach (GameObject c in crates)
					Host.Trigger(c, ground);
				Host.Frame();
				int[] items = Items();
				for (int k = 0; k < 4; k++)
					Assert.Equal(need.odds[k], items[k] / 800.0, 0.04);
			}
	}

	[Fact]
	public void ItemRockBreaksOnlyOnLayer8AndLeavesOneItem ()
	{
		// Stage puts the ground on layer 8; the Enemy-tagged trigger is the non-ground hit that
		// must leave the rock whole.
		Field(() => crate = Crate<ItemRock>("ItemRock"));
		GameObject rock = Spawn(crate, 3, 5);
		Host.Trigger(rock, Make("Critter", "Enemy"));
		Host.Frame();
		Assert.True(rock != null);
		Host.Trigger(rock, ground);
		Host.Trigger(rock, ground);
		Host.Run(0.1f);
		Assert.Equal(new[] { 1 }, Array.FindAll(Items(), n => n > 0));
		Assert.True(rock == null);
		Assert.True(Sound("CapsuleCrashSnd").isPlaying);
		Assert.True(GameObject.Find("Cloud").GetComponent<ParticleEmitter>().emit);
	}

	[Fact]
	public void ItemsGrowPulseAndVanishAndThePlayerTakesThemWithAColouredText ()
	{
		GameObject item = null, taken = null;
		TextMesh text = null;
		Field(() =>
		{
			player.AddComponent<ItemPlayerText>();
			text = new GameObject("ItemText").AddComponent<TextMesh>();
			item = Make("Water", "H2O");
			item.AddComponent<ItemScale>();
			taken = Make("Health", "Health");
			taken.AddComponent<ItemDestroy>();
		});
		// The item stays at scale 0.1 through its first 0.9 s; three seconds later it has grown,
		// and 250 frames sample its pulse between about 4.6 and 5.
		Assert.Equal(0.1f, item.transform.localScale.x);
		Host.Run(0.9f);
		Assert.Equal(0.1f, item.transform.localScale.x);
		Host.Run(3);
		float least = 9, most = 0;
		for (int i = 0; i < 250; i++)
		{
			Host.Frame();
			least = Math.Min(least, item.transform.localScale.x);
			most = Math.Max(most, item.transform.localScale.x);
		}
		Assert.InRange(least, 4.6f, 4.65f);
		Assert.InRange(most, 4.95f, 5.0f);
		// The item survives a further 1.9 s and is gone 0.2 s later.
		Host.Run(1.9f);
		Assert.True(item != null);
		Host.Run(0.2f);
		Assert.True(item == null);

		// An Enemy-tagged trigger leaves the ItemDestroy object in place; only the player's
		// trigger removes it.
		Host.Trigger(taken, Make("Critter", "Enemy"));
		Host.Frame();
		Assert.True(taken != null);
		Host.Trigger(taken, player);
		Host.Frame();
		Assert.True(taken == null);

		// Each pickup tag with the text and colour that ItemPlayerText must show; the rocket text
		// spans two lines.
		var pickups = new (string tag, string says, Color colour)[]
		{
			("H2O", "Water up", Color.blue), ("Health", "Health up", Color.green),
			("MachineGun", "Machine Gun", Color.yellow), ("RocketLauncher", "  Rocket\nLauncher", Color.red),
		};
		foreach (var pickup in pickups)
		{
			Host.Trigger(player, Make(pickup.tag, pickup.tag));
			// Checked 0.5 s after the pickup, with a font above 20, and back to empty text at font
			// size 1 by 1.1 s.
			Host.Run(0.5f);
			Assert.Equal((pickup.says, pickup.colour), (text.text, text.color));
			Assert.True(text.fontSize > 20);
			Host.Run(0.6f);
			Assert.Equal(("", 1), (text.text, text.fontSize));
		}
	}

	[Fact]
	public void ShotsFlyTwoSecondsMachineGunPassesOneCritterAndExplosionsPush ()
	{
		GameObject bullet = null, burst = null, blast = null, critter = null, trail = null;
		Field(() =>
		{
			bullet = Make("Shot", "Bullet", 0, 1);
			bullet.AddComponent<Bullets>().bulletsVelocity = 10;
			burst = Make("Burst", "MGBullet", 0, 2);
			burst.AddComponent<MGbullets>().MGBulletVelocity = 10;
			critter = Make("Critter", "Enemy", 10, 0);
			critter.AddComponent<Rigidbody>();
			trail = Make("Trail");
			trail.AddComponent<ParticleSystem>().particleCount = 5;
			trail.AddComponent<DestroyMisilTrail>();
		});
		// The plain bullet ignores collisions with the player from its first frame.
		Assert.True(Physics.GetIgnoreCollision(bullet.GetComponent<Collider>(), player.GetComponent<Collider>()));
		// Both shots at velocity 10 are at x 10.2 after one second, within 0.01.
		Host.Run(1);
		Assert.Equal(10.2f, bullet.transform.position.x, 0.01f);
		Assert.Equal(10.2f, burst.transform.position.x, 0.01f);
		// The first critter hit leaves the machine-gun shot flying; the second ends it.
		Host.Trigger(burst, critter);
		Host.Frame();
		Assert.True(burst != null);
		Host.Trigger(burst, Make("Critter", "Enemy"));
		Host.Frame();
		Assert.True(burst == null);
		// The plain bullet is still alive 0.94 s later and gone 0.04 s after that, about two
		// seconds after it started.
		Host.Run(0.94f);
		Assert.True(bullet != null);
		Host.Run(0.04f);
		Assert.True(bullet == null);

		// The blast sits at the origin, so the critter at x 10 and the player at x 3 are both
		// pushed along +x.
		player.transform.position = new Vector3(3, 0, 0);
		blast = Make("Blast", "Explosion");
		blast.AddComponent<ExplosionPush>();
		blast.AddComponent<ExplosionDisableCollider>();
		Host.Frame();
		// The expected speeds work out to 800 × 0.5 × 0.02 = 8 for the critter and 60 × 0.4 × 0.02
		// = 0.48 for the player.
		Assert.Equal(800 * 0.5f * 0.02f, critter.GetComponent<Rigidbody>().velocity.magnitude, 0.001f);
		Assert.True(critter.GetComponent<Rigidbody>().velocity.x > 0);
		Assert.Equal(60 * 0.4f * 0.02f, player.GetComponent<Rigidbody>().velocity.magnitude, 0.001f);
		// The blast's collider stays on through 0.24 s and is off by 0.34 s.
		Host.Run(0.24f);
		Assert.True(blast.GetComponent<Collider>().enabled);
		Host.Run(0.1f);
		Assert.False(blast.GetComponent<Collider>().enabled);

		// The trail is kept while it has particles and destroyed the frame after its count reaches
		// 0.
		Host.Frame();
		Assert.True(trail != null);
		trail.GetComponent<ParticleSystem>().particleCount = 0;
		Host.Frame();
		Assert.True(trail == null);
	}

	[Fact]
	public void ShotsEndOnHitsAndExplosionsReachOnlyTheirRadius ()
	{
		// Each row: the shot script, the name and tag of what it hits, whether that hit is a
		// trigger or a collision, and whether the shot must be destroyed.
		var ends = new (string shot, string on, bool trigger, bool ends)[]
		{
			("Bullets", "Wall", false, true), ("Bullets", "BulletEnd", true, true), ("Bullets", "Worm", true, true), ("Bullets", "Enemy", true, false),
			("MGbullets", "Titan", true, true), ("MGbullets", "ground", true, true), ("MGbullets", "Dron", true, true),
			("MGbullets", "Worm", true, true), ("MGbullets", "FallingRock", true, true), ("MGbullets", "Wall", true, false),
			("DronBullets", "Wall", false, true), ("DronBullets", "BulletEnd", true, true), ("DronBullets", "Player", true, false),
		};
		// An empty build still runs Stage, whose DronShoot source the sound check needs.
		Field(() => { });
		foreach (var end in ends)
		{
			GameObject shot = Make("Shot");
			if (end.shot == "Bullets")
				shot.AddComponent<Bullets>();
			else if (end.shot == "MGbullets")
				shot.AddComponent<MGbullets>();
			else
				shot.AddComponent<DronBullets>();
			Host.Frame();
			// Only the drone shot plays DronShoot; stopping it after each row keeps one row's
			// sound out of the next row's check.
			Assert.Equal(end.shot == "DronBullets", Sound("DronShoot").isPlaying);
			if (end.trigger)
				Host.Trigger(shot, Make(end.on, end.on, 30, 30));
			else
				Host.Collide(shot, Make(end.on, end.on, 30, 30), Vector3.left);
			Host.Frame();
			Assert.Equal(end.ends, shot == null);
			Sound("DronShoot").Stop();
		}

		// Enemies 19 and 21 units above the blast bracket its reach; the player 5.6 below gets no
		// push, though at 3 units in the previous test it did.
		GameObject near = Make("Critter", "Enemy", 0, 19), far = Make("Critter", "Enemy", 0, 21);
		near.AddComponent<Rigidbody>();
		far.AddComponent<Rigidbody>();
		player.transform.position = new Vector3(0, -5.6f, 0);
		Make("Blast").AddComponent<ExplosionPush>();
		Host.Frame();
		Assert.True(near.GetComponent<Rigidbody>().velocity.y > 0);
		Assert.Equal(0, far.GetComponent<Rigidbody>().velocity.magnitude);
		Assert.Equal(0, player.GetComponent<Rigidbody>().velocity.magnitude);
	}

	[Fact]
	public void CeilingRocksFallNearThePlayerPlatformsBreakAndSceneryHides ()
	{
		GameObject rock = null, goods = null, smoke = null, scenery = null;
		Field(() =>
		{
			rock = Make("Rock", "FallingRock", 20, 10);
			goods = Make("Goods", "FallingRock", 5, 10);
			foreach (GameObject r in new[] { rock, goods })
			{
				r.AddComponent<Rigidbody>();
				r.AddComponent<FallingRock>();
			}
			goods.GetComponent<FallingRock>().item = true;
			smoke = Make("Smoke", prefab: true);
			scenery = Make("Scenery");
			scenery.AddComponent<Renderer>();
			scenery.AddComponent<DisableRenderer>();
		});
		// A ceiling rock starts without gravity and as a trigger.
		Assert.True(!rock.GetComponent<Rigidbody>().useGravity && rock.GetComponent<Collider>().isTrigger);
		GameObject push = Make("Push", "Push");
		// With the player at x 0, 20 units away, a Push trigger leaves the rock hanging; at x 4
		// the player is 16 from the rock and 1 from the goods, and both drop.
		Host.Trigger(rock, push);
		Assert.False(rock.GetComponent<Rigidbody>().useGravity);
		player.transform.position = new Vector3(4, 0, 0);
		Host.Trigger(rock, push);
		Host.Trigger(goods, push);
		Assert.True(rock.GetComponent<Rigidbody>().useGravity && !rock.GetComponent<Collider>().isTrigger);
		// The plain rock turns solid as it falls, while the one with item set stays a trigger.
		Assert.True(goods.GetComponent<Rigidbody>().useGravity && goods.GetComponent<Collider>().isTrigger);
		// Both are destroyed between 6.9 and 7.1 s after they start to fall.
		Host.Run(6.9f);
		Assert.True(rock != null);
		Host.Run(0.2f);
		Assert.True(rock == null && goods == null);

		// Rows: the hit tag, trigger or collision, and whether the platform breaks; Misil breaks
		// it only by collision and Bullet never does.
		var hits = new (string tag, bool trigger, bool breaks)[]
		{
			("Worm", false, true), ("Misil", false, true), ("Stone", false, true), ("Worm", true, true), ("Bullet", false, false), ("Misil", true, false),
		};
		foreach (var hit in hits)
		{
			GameObject platform = Make("Platform");
			platform.AddComponent<DestroyPlatform>().destroySmoke = smoke;
			// Smoke clones are counted before each hit, so every break must add exactly one.
			int smokes = Count("Smoke(Clone)");
			if (hit.trigger)
				Host.Trigger(platform, Make("Hit", hit.tag, 30, 30));
			else
				Host.Collide(platform, Make("Hit", hit.tag, 30, 30), Vector3.up);
			Host.Frame();
			Assert.Equal(hit.breaks, platform == null);
			Assert.Equal(hit.breaks ? 1 : 0, Count("Smoke(Clone)") - smokes);
		}

		// Entering hides the scenery's renderer, exiting shows it, and staying hides it again.
		Host.Trigger(player, scenery);
		Assert.False(scenery.GetComponent<Renderer>().enabled);
		Host.Trigger(player, scenery, "Exit");
		Assert.True(scenery.GetComponent<Renderer>().enabled);
		Host.Trigger(player, scenery, "Stay");
		Assert.False(scenery.GetComponent<Renderer>().enabled);
	}
}
