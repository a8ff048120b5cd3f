// Stand-in for the Unity engine: objects, components and the transform hierarchy. It draws,
// plays and simulates nothing; Host runs the scripts as the engine would.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation) =>
			Host.Clone(original, position, rotation);

		// Takes effect at the end of the frame.
		public static void Destroy (Object obj)
		{
			if (obj != null)
				Host.doomed.Add(obj);
		}

		// A destroyed object equals null, as in the engine.
		public static bool operator == (Object a, Object b)
		{
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator != (Object a, Object b) => !(a == b);
		public static implicit operator bool (Object obj) => obj != null;
		/// <summary>
		/// Equals compares references only, so a destroyed object does not Equals null here.
		/// Unity's Object.Equals treats a destroyed object as null, as == does.
		/// </summary>
		public override bool Equals (object other) => ReferenceEquals(this, other);
		public override int GetHashCode () => base.GetHashCode();
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true, prefab;
		public string tag = "Untagged";
		public int layer;

		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform { go = this };
			components.Add(transform);
			Host.objects.Add(this);
		}

		public Transform transform { get; }
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		// In the running scene: neither destroyed nor part of a prefab.
		internal bool inScene
		{
			get
			{
				Transform root = transform;
				while (root.parent != null)
					root = root.parent;
				return !destroyed && !root.gameObject.prefab;
			}
		}

		/// <summary>
		/// Only the flag changes in this stub; Unity also calls OnEnable or OnDisable on the
		/// scripts.
		/// </summary>
		public void SetActive (bool value) => active = value;

		public T AddComponent<T> () where T : Component, new()
		{
			var component = new T { go = this };
			components.Add(component);
			if (component is MonoBehaviour script && inScene && !Host.building)
				Host.Wake(script);
			return component;
		}

		public T GetComponent<T> () where T : Component
		{
			foreach (Component c in components)
				if (c is T found)
					return found;
			return null;
		}

		public Component GetComponent (string type) => components.Find(c => c.GetType().Name == type);

		public T GetComponentInChildren<T> () where T : Component
		{
			T found = activeInHierarchy ? GetComponent<T>() : null;
			foreach (Transform child in transform.children)
				found = found ?? child.gameObject.GetComponentInChildren<T>();
			return found;
		}

		public static GameObject Find (string name) =>
			Host.objects.Find(g => g.name == name && g.inScene && g.activeInHierarchy);

		// Calls the method of that name on every script, whatever its access, with the value or
		// with no argument where the method takes none.
		public void SendMessage (string methodName, object value = null)
		{
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour script)
					Host.Call(script, methodName, value);
		}
	}

	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject => go;
		public Transform transform => go.transform;
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Collider collider => GetComponent<Collider>();
		public Renderer renderer => GetComponent<Renderer>();
		public ParticleSystem particleSystem => GetComponent<ParticleSystem>();
		public HingeJoint hingeJoint => GetComponent<HingeJoint>();

		public T GetComponent<T> () where T : Component => go.GetComponent<T>();
		public Component GetComponent (string type) => go.GetComponent(type);
		public T GetComponentInChildren<T> () where T : Component => go.GetComponentInChildren<T>();

		// A copy for Instantiate; components holding state of their own copy it here.
		internal virtual Component Copy () => (Component)MemberwiseClone();
	}

	public class Transform : Component
	{
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Vector3 position
		{
			// World position ignores the parents' localScale here, whereas Unity scales
			// localPosition by it.
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
		}

		public Quaternion rotation
		{
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}

		// The child keeps its place in the world and then moves with its parent.
		public Transform parent
		{
			get => parentTransform;
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 up => rotation * Vector3.up;

		public void Translate (Vector3 translation) => position += rotation * translation;
		public void Translate (float x, float y, float z) => Translate(new Vector3(x, y, z));

		/// <summary>
		/// Finds only a direct child with exactly this name; Unity's Transform.Find also accepts a
		/// path with slashes.
		/// </summary>
		public Transform Find (string name) => children.Find(c => c.gameObject.name == name);
		public Transform FindChild (string name) => Find(name);

		public void DetachChildren ()
		{
			foreach (Transform child in children.ToArray())
				child.parent = null;
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// Setting this only changes the field in this stub; Unity also calls OnEnable or
		/// OnDisable.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awake, started;
		internal List<Routine> routines = new List<Routine>();

		// Runs the named coroutine to its first yield at once.
		public void StartCoroutine (string methodName)
		{
			var routine = new Routine { steps = (IEnumerator)Host.Call(this, methodName, null) };
			if (routine.Next())
				routines.Add(routine);
		}

		internal override Component Copy ()
		{
			var copy = (MonoBehaviour)base.Copy();
			copy.awake = copy.started = false;
			copy.routines = new List<Routine>();
			return copy;
		}
	}

	class Routine
	{
		internal IEnumerator steps;
		internal float wait;

		internal bool Next ()
		{
			if (!steps.MoveNext())
				return false;
			wait = steps.Current is WaitForSeconds w ? w.seconds : 0;
			return true;
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds (float seconds) => this.seconds = seconds;
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute { }
}
