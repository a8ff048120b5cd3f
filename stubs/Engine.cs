// Stand-in for the Unity engine: time, input, screen, levels, saved preferences, random numbers,
// the immediate-mode GUI (recorded, not drawn) and the physics queries over collider boxes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static float timeScale { get; set; } = 1;
		public static float fixedDeltaTime { get; set; } = 0.02f;
	}

	public static class Input
	{
		internal static HashSet<string> buttons = new HashSet<string>();
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();

		public static bool GetButtonDown (string buttonName) => buttons.Contains(buttonName);
		public static bool GetKeyDown (KeyCode key) => keys.Contains(key);
		public static float GetAxis (string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed 1200 by 800 screen in this stub, where Unity reports the real window size and
		/// gives scripts no setter for it.
		/// </summary>
		public static int width { get; set; } = 1200;
		public static int height { get; set; } = 800;
		public static ScreenOrientation orientation { get; set; }
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }

		// The level is built at the end of the frame.
		public static void LoadLevel (string name) => Host.pendingLevel = name;

		/// <summary>
		/// Only raises the host's flag here; Unity closes the running player.
		/// </summary>
		public static void Quit () => Host.HasQuit = true;
	}

	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> values = new Dictionary<string, object>();

		public static void SetInt (string key, int value) => values[key] = value;
		public static void SetFloat (string key, float value) => values[key] = value;
		public static void SetString (string key, string value) => values[key] = value;
		public static int GetInt (string key) => values.TryGetValue(key, out object v) && v is int i ? i : 0;
		public static float GetFloat (string key) => values.TryGetValue(key, out object v) && v is float f ? f : 0;
		public static string GetString (string key) => values.TryGetValue(key, out object v) && v is string s ? s : "";
		public static void DeleteAll () => values.Clear();
	}

	public static class Random
	{
		/// <summary>
		/// Seeded with 0, so every run draws the same numbers unless seed is set; Unity seeds its
		/// generator differently at each start.
		/// </summary>
		static System.Random numbers = new System.Random(0);

		public static int seed { set => numbers = new System.Random(value); }

		// The int maximum is excluded, the float one is not.
		public static int Range (int min, int max) => max > min ? numbers.Next(min, max) : min;
		public static float Range (float min, float max) => min + (float)numbers.NextDouble() * (max - min);
	}

	public class GUI
	{
		static GUISkin current;
		static Vector2 offset;
		static readonly Stack<Vector2> groups = new Stack<Vector2>();

		public static GUISkin skin
		{
			get => current ?? (current = new GUISkin());
			set => current = value;
		}

		// True when the host's click of this frame falls in the button; one button takes it.
		public static bool Button (Rect position, string text)
		{
			Rect drawn = Draw("Button", text, null, position);
			if (Host.click is Vector2 point && drawn.Contains(point))
			{
				Host.click = null;
				return true;
			}
			return false;
		}

		public static void Box (Rect position, string text) => Draw("Box", text, null, position);
		/// <summary>
		/// The style argument is ignored here, so the box is recorded just as the unstyled overload
		/// records it; Unity draws it with that style.
		/// </summary>
		public static void Box (Rect position, string text, GUIStyle style) => Draw("Box", text, null, position);
		public static void Label (Rect position, string text) => Draw("Label", text, null, position);
		public static void DrawTexture (Rect position, Texture image) => Draw("Texture", null, image, position);

		/// <summary>
		/// Scale mode, alpha blending and aspect are ignored in this stub, unlike Unity, which
		/// applies them when drawing.
		/// </summary>
		public static void DrawTexture (Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) =>
			Draw("Texture", null, image, position);

		// Recorded as a "Group" drawing, whose rect clips what is drawn inside it.
		public static void BeginGroup (Rect position)
		{
			Draw("Group", null, null, position);
			groups.Push(offset);
			offset = new Vector2(offset.x + position.x, offset.y + position.y);
		}

		public static void EndGroup () => offset = groups.Pop();

		internal static void Reset ()
		{
			current = null;
			offset = new Vector2();
			groups.Clear();
		}

		static Rect Draw (string kind, string text, Texture image, Rect position)
		{
			var drawn = new Rect(position.x + offset.x, position.y + offset.y, position.width, position.height);
			Host.Drawings.Add(new Drawing { kind = kind, text = text, image = image, rect = drawn });
			return drawn;
		}
	}

	public struct LayerMask
	{
		internal static Dictionary<string, int> names = new Dictionary<string, int>();

		public static int NameToLayer (string layerName) => names.TryGetValue(layerName, out int layer) ? layer : -1;
	}

	public static class Physics
	{
		internal static HashSet<(Collider, Collider)> ignoredPairs = new HashSet<(Collider, Collider)>();
		internal static HashSet<(int, int)> ignoredLayers = new HashSet<(int, int)>();

		public static void IgnoreCollision (Collider collider1, Collider collider2)
		{
			ignoredPairs.Add((collider1, collider2));
			ignoredPairs.Add((collider2, collider1));
		}

		public static void IgnoreLayerCollision (int layer1, int layer2)
		{
			ignoredLayers.Add((layer1, layer2));
			ignoredLayers.Add((layer2, layer1));
		}

		public static bool GetIgnoreCollision (Collider collider1, Collider collider2) => ignoredPairs.Contains((collider1, collider2));
		public static bool GetIgnoreLayerCollision (int layer1, int layer2) => ignoredLayers.Contains((layer1, layer2));

		// The enabled colliders whose boxes reach into the sphere.
		public static Collider[] OverlapSphere (Vector3 position, float radius) => Colliders().FindAll(c =>
		{
			Bounds b = c.bounds;
			float dx = Math.Max(b.min.x - position.x, Math.Max(0, position.x - b.max.x));
			float dy = Math.Max(b.min.y - position.y, Math.Max(0, position.y - b.max.y));
			float dz = Math.Max(b.min.z - position.z, Math.Max(0, position.z - b.max.z));
			return dx * dx + dy * dy + dz * dz <= radius * radius;
		}).ToArray();

		public static bool Linecast (Vector3 start, Vector3 end, int layerMask) => Linecast(start, end, out _, layerMask);

		// The nearest box on the mask's layers that the segment enters; one that holds the
		// start is not hit.
		public static bool Linecast (Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask)
		{
			hitInfo = default;
			bool found = false;
			Vector3 d = end - start;
			foreach (Collider c in Colliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0)
					continue;
				Bounds b = c.bounds;
				float enter = 0, exit = 1;
				var normal = Vector3.zero;
				bool crosses = true;
				for (int i = 0; i < 3 && crosses; i++)
				{
					if (Math.Abs(d[i]) < 1e-9f)
					{
						crosses = start[i] >= b.min[i] && start[i] <= b.max[i];
						continue;
					}
					float t1 = (b.min[i] - start[i]) / d[i], t2 = (b.max[i] - start[i]) / d[i];
					if (Math.Min(t1, t2) > enter)
					{
						enter = Math.Min(t1, t2);
						normal = new Vector3(i == 0 ? 1 : 0, i == 1 ? 1 : 0, i == 2 ? 1 : 0) * (d[i] > 0 ? -1 : 1);
					}
					exit = Math.Min(exit, Math.Max(t1, t2));
					crosses = enter <= exit;
				}
				float distance = enter * d.magnitude;
				if (crosses && normal.magnitude > 0 && (!found || distance < hitInfo.distance))
				{
					hitInfo = new RaycastHit { distance = distance, normal = normal, point = start + d * enter };
					found = true;
				}
			}
			return found;
		}

		static List<Collider> Colliders ()
		{
			var colliders = new List<Collider>();
			foreach (GameObject g in Host.objects)
				if (g.inScene && g.activeInHierarchy)
					colliders.AddRange(g.components.FindAll(c => c is Collider k && k.enabled).ConvertAll(c => (Collider)c));
			return colliders;
		}
	}
}
