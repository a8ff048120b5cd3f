// Stand-in for the Unity engine: the host's part. It builds the scenes registered under level
// names, runs frames as the engine does (Start, Update, coroutines, OnGUI with the host's click,
// then the end-of-frame destroys and level load), and delivers the input, triggers and
// collisions that a player and the physics engine would.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public class Drawing
	{
		public string kind, text;
		public Texture image;
		public Rect rect;
	}

	public static class Host
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static HashSet<Object> doomed = new HashSet<Object>();
		internal static bool building;
		internal static string pendingLevel;
		internal static Vector2? click;
		static Vector2? nextClick;
		static readonly HashSet<string> nextButtons = new HashSet<string>();
		static readonly HashSet<KeyCode> nextKeys = new HashSet<KeyCode>();
		static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		// What OnGUI drew in the last frame, in order.
		public static List<Drawing> Drawings { get; } = new List<Drawing>();

		// Set by Application.Quit.
		public static bool HasQuit { get; internal set; }

		public static void Reset ()
		{
			objects.Clear();
			doomed.Clear();
			levels.Clear();
			Drawings.Clear();
			pendingLevel = null;
			click = nextClick = null;
			nextButtons.Clear();
			nextKeys.Clear();
			Input.buttons.Clear();
			Input.keys.Clear();
			Input.axes.Clear();
			Physics.ignoredPairs.Clear();
			Physics.ignoredLayers.Clear();
			LayerMask.names.Clear();
			LayerMask.names["Default"] = 0;
			PlayerPrefs.DeleteAll();
			GUI.Reset();
			EasyButton.Clear();
			Random.seed = 0;
			Time.deltaTime = Time.time = Time.realtimeSinceStartup = 0;
			Time.timeScale = 1;
			Screen.width = 1200;
			Screen.height = 800;
			Screen.orientation = ScreenOrientation.Unknown;
			Application.loadedLevelName = null;
			HasQuit = false;
		}

		public static void Layer (string name, int layer) => LayerMask.names[name] = layer;

		public static void Register (string level, Action build) => levels[level] = build;

		public static void Load (string level)
		{
			Scene(levels[level]);
			Application.loadedLevelName = level;
		}

		// Destroys the scene, builds the new one, then wakes every script in it: Awake and
		// OnEnable once the whole scene exists. Start comes before each script's first Update.
		public static void Scene (Action build)
		{
			foreach (GameObject g in objects.ToArray())
				if (g.inScene && g.transform.parent == null)
					Kill(g);
			objects.Clear();
			building = true;
			try
			{
				build();
			}
			finally
			{
				building = false;
			}
			foreach (GameObject g in objects.ToArray())
				if (g.inScene)
					foreach (MonoBehaviour script in Scripts(g))
						if (!script.awake)
							Wake(script);
		}

		// The scene's objects of that name.
		public static List<GameObject> FindAll (string name) => objects.FindAll(g => g.name == name && g.inScene);

		// A GameObject kept out of the scene until it is instantiated.
		public static GameObject Prefab (string name) => new GameObject(name) { prefab = true };

		public static void Frame (float seconds = 0.02f)
		{
			Time.realtimeSinceStartup += seconds;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			Swap(Input.buttons, nextButtons);
			Swap(Input.keys, nextKeys);
			click = nextClick;
			nextClick = null;

			foreach (MonoBehaviour script in Live())
				if (!script.started)
				{
					script.started = true;
					Call(script, "Start", null);
				}
			foreach (MonoBehaviour script in Live())
				if (script.started)
					Call(script, "Update", null);
			foreach (MonoBehaviour script in Live())
				foreach (Routine routine in script.routines.ToArray())
					if ((routine.wait -= Time.deltaTime) <= 0 && !routine.Next())
						script.routines.Remove(routine);
			Drawings.Clear();
			foreach (MonoBehaviour script in Live())
				if (script.started)
					Call(script, "OnGUI", null);
			click = null;

			while (doomed.Count > 0)
			{
				var batch = new List<Object>(doomed);
				doomed.Clear();
				batch.ForEach(Kill);
			}
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				Load(level);
			}
		}

		public static void Run (float seconds, float step = 0.02f)
		{
			for (int i = (int)Math.Round(seconds / step); i > 0; i--)
				Frame(step);
		}

		// A click at a screen point, or at the centre of the button of that label drawn in the
		// last frame, for the next frame.
		public static void Click (Vector2 point) => nextClick = point;

		public static void Click (string label)
		{
			Drawing button = Drawings.Find(d => d.kind == "Button" && d.text == label)
				?? throw new InvalidOperationException($"no button \"{label}\" was drawn");
			Click(button.rect.center);
		}

		// A button or key held down in the next frame.
		public static void Press (string buttonName) => nextButtons.Add(buttonName);
		public static void Press (KeyCode key) => nextKeys.Add(key);

		public static void Axis (string axisName, float value) => Input.axes[axisName] = value;

		// A touch on an EasyTouch button.
		public static void Touch (string buttonName) => EasyButton.Press(buttonName);

		// OnTriggerEnter, Stay or Exit on both objects, each given the other's collider.
		public static void Trigger (GameObject a, GameObject b, string phase = "Enter")
		{
			if (Ignored(a, b))
				return;
			a.SendMessage("OnTrigger" + phase, b.GetComponent<Collider>());
			b.SendMessage("OnTrigger" + phase, a.GetComponent<Collider>());
		}

		// OnCollisionEnter, Stay or Exit on both objects; the normal is the one a's contact
		// points get, b's point the other way. As in the engine, Exit carries no contact points.
		public static void Collide (GameObject a, GameObject b, Vector3 normal, string phase = "Enter")
		{
			if (Ignored(a, b))
				return;
			a.SendMessage("OnCollision" + phase, new Collision { gameObject = b, contacts = phase == "Exit" ? new ContactPoint[0] : new[] { new ContactPoint { normal = normal } } });
			b.SendMessage("OnCollision" + phase, new Collision { gameObject = a, contacts = phase == "Exit" ? new ContactPoint[0] : new[] { new ContactPoint { normal = -normal } } });
		}

		static bool Ignored (GameObject a, GameObject b) =>
			Physics.GetIgnoreLayerCollision(a.layer, b.layer) ||
			(a.GetComponent<Collider>() is Collider ca && b.GetComponent<Collider>() is Collider cb && Physics.GetIgnoreCollision(ca, cb));

		internal static object Call (MonoBehaviour script, string method, object argument)
		{
			var key = (script.GetType(), method);
			if (!methods.TryGetValue(key, out MethodInfo info))
				methods[key] = info = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (info == null)
				return null;
			try
			{
				return info.Invoke(script, info.GetParameters().Length == 0 ? null : new[] { argument });
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}

		internal static void Wake (MonoBehaviour script)
		{
			script.awake = true;
			Call(script, "Awake", null);
			if (script.enabled && script.gameObject.activeInHierarchy)
				Call(script, "OnEnable", null);
		}

		// A copy of the object and its children in the running scene. References among them
		// point to the copies; its scripts wake at once.
		internal static GameObject Clone (GameObject original, Vector3 position, Quaternion rotation)
		{
			var copies = new Dictionary<Object, Object>();
			GameObject clone = Copy(original, copies);
			clone.name = original.name + "(Clone)";
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			foreach (Object copy in copies.Values)
				for (Type t = copy.GetType(); t != typeof(Object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
						if (f.GetValue(copy) is Object o && copies.TryGetValue(o, out Object mapped))
							f.SetValue(copy, mapped);
			foreach (Object copy in new List<Object>(copies.Values))
				if (copy is MonoBehaviour script)
					Wake(script);
			return clone;
		}

		static GameObject Copy (GameObject original, Dictionary<Object, Object> copies)
		{
			var clone = new GameObject(original.name) { tag = original.tag, layer = original.layer, active = original.active };
			copies[original] = clone;
			copies[original.transform] = clone.transform;
			clone.transform.localPosition = original.transform.localPosition;
			clone.transform.localRotation = original.transform.localRotation;
			clone.transform.localScale = original.transform.localScale;
			foreach (Component c in original.components)
				if (!(c is Transform))
				{
					Component copy = c.Copy();
					copy.go = clone;
					clone.components.Add(copy);
					copies[c] = copy;
				}
			foreach (Transform child in original.transform.children)
			{
				Transform copy = Copy(child.gameObject, copies).transform;
				copy.parentTransform = clone.transform;
				clone.transform.children.Add(copy);
			}
			return clone;
		}

		static void Kill (Object o)
		{
			if (o.destroyed)
				return;
			if (o is GameObject g)
			{
				foreach (Transform child in g.transform.children.ToArray())
					Kill(child.gameObject);
				foreach (MonoBehaviour script in Scripts(g))
					Kill(script);
				foreach (Component c in g.components)
					c.destroyed = true;
				g.transform.parent?.children.Remove(g.transform);
				objects.Remove(g);
			}
			else if (o is Component c)
			{
				if (c is MonoBehaviour script && script.awake)
				{
					if (script.enabled && script.gameObject.activeInHierarchy)
						Call(script, "OnDisable", null);
					Call(script, "OnDestroy", null);
				}
				c.gameObject.components.Remove(c);
			}
			o.destroyed = true;
		}

		static List<MonoBehaviour> Scripts (GameObject g) =>
			g.components.FindAll(c => c is MonoBehaviour).ConvertAll(c => (MonoBehaviour)c);

		static List<MonoBehaviour> Live ()
		{
			var live = new List<MonoBehaviour>();
			foreach (GameObject g in objects.ToArray())
				if (g.inScene && g.activeInHierarchy)
					live.AddRange(Scripts(g).FindAll(s => s.enabled && s.awake));
			return live;
		}

		static void Swap<T> (HashSet<T> now, HashSet<T> next)
		{
			now.Clear();
			now.UnionWith(next);
			next.Clear();
		}
	}
}
