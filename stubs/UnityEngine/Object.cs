// Stand-in for the Unity engine, which is not on this machine: its object model (Object, GameObject,
// Component, Behaviour, MonoBehaviour, Transform) and coroutines, with only what src/ and example/ call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public string name;
		public HideFlags hideFlags;

		// The engine's null rule: a destroyed object equals null and is false as a bool.
		static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;
		public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !Dead(o);
		public override bool Equals(object o) => base.Equals(o);
		public override int GetHashCode() => base.GetHashCode();

		/// <summary>
		/// Only a GameObject can be copied here; Unity also takes a component and copies its whole
		/// object.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object => (T)(Object)((GameObject)(Object)original).Clone();

		// Carried out at the end of the frame, as the engine does.
		public static void Destroy(Object o) => PlayerLoop.doomed.Add(o);

		public static T FindObjectOfType<T>() where T : Object =>
			GameObject.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
	}

	public class GameObject : Object
	{
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		bool active = true;
		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			scene.Add(this);
		}

		public Transform transform => (Transform)components[0];
		public GameObject gameObject => this;
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy)
			{
				Toggled(value);
			}
		}

		void Toggled(bool on)
		{
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>())
			{
				if (!on)
				{
					b.StopAllCoroutines();
				}
				if (b.awake && b.enabled)
				{
					PlayerLoop.Send(b, on ? "OnEnable" : "OnDisable");
				}
			}
			foreach (Transform child in transform.children.Where(c => c.gameObject.active).ToList())
			{
				child.gameObject.Toggled(on);
			}
		}

		// A component with no parameterless constructor (FadeController) is made without running one.
		public T AddComponent<T>() where T : Component
		{
			T c = typeof(T).GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance<T>() : (T)RuntimeHelpers.GetUninitializedObject(typeof(T));
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() => components.OfType<T>().ToArray();
		public T[] GetComponentsInChildren<T>() =>
			active ? components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray() : new T[0];

		public static GameObject FindGameObjectWithTag(string tag) => scene.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
		// Finds inactive objects too, so that the example can show them.
		public static GameObject Find(string name) => scene.FirstOrDefault(g => g.name == name);

		internal GameObject Clone()
		{
			GameObject copy = new GameObject(name) { tag = tag, active = active };
			copy.components.Clear();
			foreach (Component c in components)
			{
				copy.components.Add(c.CloneFor(copy));
			}
			foreach (Transform child in transform.children)
			{
				child.gameObject.Clone().transform.SetParent(copy.transform);
			}
			return copy;
		}

		internal void DestroyNow()
		{
			foreach (Transform child in transform.children.ToList())
			{
				child.gameObject.DestroyNow();
			}
			transform.SetParent(null);
			scene.Remove(this);
			destroyed = true;
			components.ForEach(c => c.destroyed = true);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();

		// Field values are copied, as the engine's Instantiate does.
		internal virtual Component CloneFor(GameObject owner)
		{
			Component c = (Component)MemberwiseClone();
			c.gameObject = owner;
			return c;
		}
	}

	public class Behaviour : Component
	{
		bool disabled;
		public bool enabled { get => !disabled; set => disabled = !value; }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awake, started;

		public Coroutine StartCoroutine(IEnumerator routine) => PlayerLoop.Start(new Coroutine { owner = this, routine = routine });

		public void StopCoroutine(Coroutine routine)
		{
			if (routine != null)
			{
				routine.done = true;
			}
		}

		public void StopAllCoroutines() => PlayerLoop.coroutines.Where(c => ReferenceEquals(c.owner, this)).ToList().ForEach(c => c.done = true);

		internal override Component CloneFor(GameObject owner)
		{
			MonoBehaviour b = (MonoBehaviour)base.CloneFor(owner);
			b.awake = b.started = false;
			return b;
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal int frame;
		internal bool done;
	}

	public sealed class WaitForEndOfFrame
	{
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localEulerAngles;
		public Vector3 localScale = new Vector3(1, 1, 1);

		// Setting the parent keeps the world position, as the engine does.
		public Transform parent
		{
			get => parentTransform;
			set
			{
				Vector3 world = position;
				SetParent(value);
				position = world;
			}
		}

		internal void SetParent(Transform p)
		{
			parentTransform?.children.Remove(this);
			parentTransform = p;
			p?.children.Add(this);
		}

		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];

		// The children keep their world positions.
		public void DetachChildren()
		{
			while (children.Count > 0)
			{
				children[0].parent = null;
			}
		}

		// World position: the parents' positions plus the local one (their rotation and scale left out).
		public Vector3 position
		{
			get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
			set => localPosition = parentTransform == null ? value : value - parentTransform.position;
		}

		public Vector3 eulerAngles { get => localEulerAngles; set => localEulerAngles = value; }
		/// <summary>
		/// Always an empty matrix here, whereas Unity gives the transform's real matrix.
		/// </summary>
		public Matrix4x4 localToWorldMatrix => new Matrix4x4();

		internal override Component CloneFor(GameObject owner)
		{
			Transform t = (Transform)base.CloneFor(owner);
			t.parentTransform = null;
			t.children = new List<Transform>();
			return t;
		}
	}
}
