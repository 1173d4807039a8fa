// Stand-in for the game engine's object model (the engine cannot run here): objects, game objects,
// components, behaviours and transforms, with the engine's lifetime rules kept by Host.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string object_name = "";
		public virtual string name { get => object_name; set => object_name = value; }

		public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
		public static bool operator ==(Object a, Object b)
		{
			bool live_a = a, live_b = b;
			return live_a && live_b ? ReferenceEquals(a, b) : live_a == live_b;
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		/// <summary>
		/// Equals compares references only, so a destroyed object does not equal null here. In
		/// Unity, Equals follows the same null rules as ==.
		/// </summary>
		public override bool Equals(object o) => ReferenceEquals(this, o);
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => name;

		public static Object Instantiate(Object original) => Host.Clone(original, null, Quaternion.identity);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Host.Clone(original, position, rotation);
		public static void Destroy(Object obj) => Host.Destroy(obj);
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go) go.transform.root.gameObject.keep = true;
		}
	}

	public class GameObject : Object
	{
		internal bool active = true, keep;
		internal readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public Transform transform { get; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			Host.objects.Add(this);
		}
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		/// <summary>
		/// Only the flag changes here. OnEnable and OnDisable are never sent, unlike Unity.
		/// </summary>
		public void SetActive(bool value) => active = value;

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			// Awake does not run here; Host runs it on the next Frame. Unity runs Awake inside
			// AddComponent when the object is active.
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}
		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
		public Component GetComponent(Type type)
		{
			if (type.IsInstanceOfType(transform))
				return transform;
			foreach (Component c in components)
				if (!c.destroyed && type.IsInstanceOfType(c))
					return c;
			return null;
		}
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Host.objects)
				if (!go.destroyed && go.name == name && go.activeInHierarchy)
					return go;
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		public void Invoke(string methodName, float time) => Host.AddInvoke(this, methodName, time);
	}

	public class Transform : Component
	{
		Vector3 local_position, local_scale = Vector3.one;
		Quaternion local_rotation = Quaternion.identity;
		Transform parent_transform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get => local_position; set => local_position = value; }
		public Quaternion localRotation { get => local_rotation; set => local_rotation = value; }
		public Vector3 localScale { get => local_scale; set => local_scale = value; }
		public Vector3 localEulerAngles { get => local_rotation.eulerAngles; set => local_rotation = Quaternion.Euler(value); }
		public Vector3 lossyScale => parent == null ? local_scale : Vector3.Scale(parent.lossyScale, local_scale);
		public Vector3 position
		{
			get => parent == null ? local_position : parent.TransformPoint(local_position);
			set => local_position = parent == null ? value : parent.InverseTransformPoint(value);
		}
		public Quaternion rotation
		{
			get => parent == null ? local_rotation : parent.rotation * local_rotation;
			set => local_rotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Transform parent
		{
			get => parent_transform;
			set
			{
				// World position and rotation survive the reparenting, but localScale is kept as
				// it is, so the world scale changes. Unity also keeps the world scale.
				Vector3 p = position;
				Quaternion r = rotation;
				parent_transform?.children.Remove(this);
				parent_transform = value;
				value?.children.Add(this);
				position = p;
				rotation = r;
			}
		}
		public Transform root => parent == null ? this : parent.root;
		public Transform FindChild(string name)
		{
			foreach (Transform child in children)
				if (child && child.name == name)
					return child;
			return null;
		}
		public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
		public Vector3 TransformDirection(Vector3 d) => rotation * d;
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = Quaternion.Inverse(rotation) * (p - position), s = lossyScale;
			return new Vector3(v.x / s.x, v.y / s.y, v.z / s.z);
		}
	}

	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }
}
