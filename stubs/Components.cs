// Stand-in for the Unity engine: the components that the scripts use. They hold state; there is
// no physics simulation, rendering, audio output or particle system behind them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 size = Vector3.one;

		public Bounds bounds => new Bounds(transform.position, size);
	}

	public class Rigidbody : Component
	{
		public bool useGravity = true;
		public RigidbodyConstraints constraints;
		public Vector3 velocity;
		public float mass = 1;

		// A force acts for one physics step.
		public void AddForce (Vector3 force) => velocity += force * (Time.fixedDeltaTime / mass);

		// Pushes away from the point, fading to nothing at the radius; the upwards modifier
		// lowers the point the push comes from.
		public void AddExplosionForce (float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
		{
			float distance = Vector3.Distance(transform.position, explosionPosition);
			if (distance >= explosionRadius)
				return;
			Vector3 from = explosionPosition - Vector3.up * upwardsModifier;
			AddForce((transform.position - from).normalized * explosionForce * (1 - distance / explosionRadius));
		}
	}

	public class HingeJoint : Component
	{
		public float breakForce = float.PositiveInfinity;
	}

	public class Material : Object
	{
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
		public Vector3 size = Vector3.one;

		public Bounds bounds => new Bounds(transform.position, size);

		internal override Component Copy ()
		{
			var copy = (Renderer)base.Copy();
			copy.material = new Material { color = material.color };
			return copy;
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		// The enabled camera tagged "MainCamera".
		public static Camera main
		{
			get
			{
				GameObject camera = Host.objects.Find(g => g.tag == "MainCamera" && g.inScene && g.activeInHierarchy && g.GetComponent<Camera>() != null);
				return camera?.GetComponent<Camera>();
			}
		}

		// A camera looking along +z; screen y runs up from the bottom.
		public Vector3 WorldToScreenPoint (Vector3 position)
		{
			Vector3 d = position - transform.position;
			float focal = Screen.height / 2f / (float)Math.Tan(fieldOfView * Math.PI / 360);
			return new Vector3(Screen.width / 2f + d.x / d.z * focal, Screen.height / 2f + d.y / d.z * focal, d.z);
		}
	}

	public class Animator : Behaviour
	{
		Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetBool (string name, bool value) => bools[name] = value;
		public bool GetBool (string name) => bools.TryGetValue(name, out bool value) && value;

		internal override Component Copy ()
		{
			var copy = (Animator)base.Copy();
			copy.bools = new Dictionary<string, bool>(bools);
			return copy;
		}
	}

	public class AudioSource : Behaviour
	{
		float level = 1;

		public bool isPlaying { get; private set; }

		public float volume
		{
			get => level;
			set => level = Mathf.Clamp01(value);
		}

		public void Play () => isPlaying = true;
		public void Stop () => isPlaying = false;
	}

	public class ParticleEmitter : Component
	{
		public bool emit;
	}

	public class ParticleSystem : Component
	{
		public int particleCount { get; set; }
	}

	public class TextMesh : Component
	{
		public string text;
		public int fontSize;
		public Color color;
	}

	public class Halo : Behaviour { }

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		public Texture2D (int width, int height) => name = $"{width}x{height}";
	}

	public class GUIStyle
	{
		public string name;
		public int fontSize;
		public RectOffset padding = new RectOffset();

		// A style named by a string is the current skin's style of that name.
		public static implicit operator GUIStyle (string name) => GUI.skin.GetStyle(name);
	}

	public class GUISkin : Object
	{
		public GUIStyle box = new GUIStyle();
		public GUIStyle button = new GUIStyle();
		public GUIStyle label = new GUIStyle();
		public GUIStyle[] customStyles = new GUIStyle[0];

		// A style missing from the skin gives a blank one, as the engine's error style.
		public GUIStyle GetStyle (string styleName) =>
			Array.Find(customStyles, s => s.name == styleName) ?? new GUIStyle { name = styleName };
	}

	public class Collision
	{
		public GameObject gameObject;
		public ContactPoint[] contacts;
	}

	public struct ContactPoint
	{
		public Vector3 normal;
	}

	public struct RaycastHit
	{
		public float distance;
		public Vector3 point, normal;
	}

	public enum RigidbodyConstraints { None = 0, FreezeAll = 126 }

	public enum ScaleMode { StretchToFill }

	public enum ScreenOrientation { Unknown = 0, LandscapeLeft = 3 }

	public enum KeyCode { Escape = 27 }
}
