using System;
using System.Reflection;
using UnityEngine;

// The scripts share the engine's static state, so tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test builds its scene through the stand-in's host, as the editor's scene would hold it,
/// with blank skins and textures.
/// </summary>
public abstract class Play
{
	protected Play ()
	{
		Host.Reset();
		Host.Layer("Ground", 8);
		foreach (string level in new[] { "00.MainTitle", "01.LoadScene", "Level01" })
			Host.Register(level, () => { });
		// The scripts' statics start as in a new process.
		foreach (Type type in typeof(Vida).Assembly.GetTypes())
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (!field.IsLiteral && !field.IsInitOnly)
					field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
	}

	// An object with a collider, in the scene or kept as a prefab.
	protected static GameObject Make (string name, string tag = "Untagged", float x = 0, float y = 0, bool prefab = false)
	{
		GameObject made = prefab ? Host.Prefab(name) : new GameObject(name);
		made.tag = tag;
		made.transform.position = new Vector3(x, y, 0);
		made.AddComponent<Collider>();
		return made;
	}

	protected static GameObject Child (GameObject parent, string name, float x = 0, float y = 0)
	{
		var child = new GameObject(name);
		child.transform.parent = parent.transform;
		child.transform.localPosition = new Vector3(x, y, 0);
		child.AddComponent<Collider>();
		return child;
	}

	// The script, with blank skins (holding a "FacedBox" style) and textures in its editor fields.
	protected static T Add<T> (GameObject to) where T : MonoBehaviour, new()
	{
		T script = to.AddComponent<T>();
		foreach (FieldInfo field in typeof(T).GetFields())
			if (field.FieldType == typeof(GUISkin))
				field.SetValue(script, new GUISkin { customStyles = new[] { new GUIStyle { name = "FacedBox" } } });
			else if (field.FieldType == typeof(Texture2D))
				field.SetValue(script, new Texture2D(1, 1));
		return script;
	}

	protected static GameObject Player (float x = 0, float y = 0)
	{
		GameObject player = Make("Player", "Player", x, y);
		player.AddComponent<Rigidbody>();
		return player;
	}

	// The scene's sounds, the main camera and the ground on layer 8.
	protected static GameObject Stage ()
	{
		foreach (string name in new[] { "CritterDie", "JacobHurt", "ExplosionSound", "DronShoot", "CapsuleFallingSnd", "CapsuleCrashSnd", "Earthquake" })
			new GameObject(name).AddComponent<AudioSource>();
		GameObject camera = Make("Main Camera", "MainCamera", 0, 4.2f);
		camera.transform.position = new Vector3(0, 4.2f, -20);
		camera.AddComponent<Camera>();
		camera.AddComponent<Animator>();
		GameObject ground = Make("Ground", "ground", 0, -1);
		ground.layer = 8;
		ground.GetComponent<Collider>().size = new Vector3(4000, 1, 1);
		return ground;
	}

	// A critter as its prefab holds it: a body with renderer and animator, a ground check below.
	protected static GameObject CritterPrefab ()
	{
		GameObject critter = Make("Critter", "Enemy", prefab: true);
		critter.AddComponent<Rigidbody>();
		Child(critter, "EnemyGroundCheck", 0, -1);
		GameObject body = Child(critter, "Body");
		body.AddComponent<Renderer>();
		body.AddComponent<Animator>();
		var enemy = critter.AddComponent<Enemigos>();
		enemy.moveSpeed = 5;
		enemy.rotationSpeed = 10;
		enemy.EnemJumpStreght1 = 300;
		enemy.EnemJumpStreght2 = 200;
		enemy.CritterBlood = Make("Blood", prefab: true);
		return critter;
	}

	// A drone as its prefab holds it: two cannons in front, and its bullet and explosion.
	protected static GameObject DronePrefab<T> () where T : MonoBehaviour, new()
	{
		GameObject drone = Make("Dron", "Dron", prefab: true);
		drone.AddComponent<Rigidbody>().useGravity = false;
		Child(drone, "Gun1", 1, 0.2f);
		Child(drone, "Gun2", 1, -0.2f);
		dynamic script = Add<T>(drone);
		script.DronBullet = Make("DronBullet", prefab: true);
		script.DronExplosion = Make("DronExplosion", prefab: true);
		return drone;
	}

	protected static AudioSource Sound (string name) => GameObject.Find(name).GetComponent<AudioSource>();

	protected static bool Shows (string text) => Host.Drawings.Exists(d => d.text == text);

	protected static bool ShowsStart (string text) => Host.Drawings.Exists(d => d.text != null && d.text.StartsWith(text));

	protected static int Count (string name) => Host.FindAll(name).Count;

	protected static GameObject Spawn (GameObject prefab, float x, float y = 0) =>
		UnityEngine.Object.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.identity);

	// Clicks the button of that label and runs the frame that takes the click.
	protected static void Click (string label)
	{
		Host.Click(label);
		Host.Frame();
	}

	protected static void Press (string button)
	{
		Host.Press(button);
		Host.Frame();
	}
}
