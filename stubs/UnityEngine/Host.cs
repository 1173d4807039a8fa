// Stand-in for the game engine's player loop (the engine cannot run here). Host is not engine API:
// it is what the host program calls to run frames, feed clicks and scrolls, register scene builders,
// keep prefabs, run a gizmo pass, clear everything, and read what was drawn and logged.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal class Pending { public MonoBehaviour target; public string method; public double due; }

		public static bool print;
		public static readonly List<string> drawn = new List<string>(), log = new List<string>(), gizmos = new List<string>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Pending> invokes = new List<Pending>();
		static readonly List<Object> destroy_queue = new List<Object>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static double time;
		static Vector2? click;
		static float scroll;
		internal static Vector2? gui_click;
		internal static string load_level;

		public static IEnumerable<GameObject> Objects => objects.Where(o => !o.destroyed && o.activeInHierarchy).ToList();
		public static IEnumerable<string> Prefs => PlayerPrefs.values.Select(p => p.Key + " " + p.Value).ToList();

		public static void Click(float x, float y) => click = new Vector2(x, y);
		public static void Scroll(float delta) => scroll = delta;
		public static void Register(string name, Action build) => scenes[name] = build;

		public static void Load(string name)
		{
			if (!scenes.TryGetValue(name, out Action build))
				throw new ArgumentException("no scene " + name);
			build();
		}

		// Takes a built object out of the scene: it never runs, it only serves Instantiate.
		public static GameObject Prefab(GameObject go)
		{
			foreach (Transform t in Tree(go.transform))
				objects.Remove(t.gameObject);
			return go;
		}

		public static void Clear()
		{
			foreach (GameObject go in objects)
				go.destroyed = true;
			objects.Clear();
			invokes.Clear();
			destroy_queue.Clear();
			scenes.Clear();
			touching.Clear();
			drawn.Clear();
			log.Clear();
			gizmos.Clear();
			PlayerPrefs.DeleteAll();
			Time.timeScale = 1;
			time = 0;
			click = null;
			scroll = 0;
			load_level = null;
		}

		public static List<string> DrawGizmos()
		{
			gizmos.Clear();
			foreach (MonoBehaviour m in Behaviours().Where(m => m.gameObject.activeInHierarchy))
				Send(m, "OnDrawGizmos");
			return gizmos;
		}

		public static void Frames(int count)
		{
			for (int i = 0; i < count; i++)
				Frame();
		}

		public static void Frame()
		{
			time += Time.deltaTime;
			if (click != null)
			{
				Input.mouse = new Vector3(click.Value.x, Screen.height - click.Value.y, 0);
				Input.mouse_up = true;
				gui_click = click;
			}
			Input.scroll = scroll;
			click = null;
			scroll = 0;
			List<MonoBehaviour> all = Behaviours();
			foreach (MonoBehaviour m in all)
				if (m && !m.awoken && m.gameObject.activeInHierarchy)
				{
					m.awoken = true;
					Send(m, "Awake");
				}
			foreach (MonoBehaviour m in all)
				if (Runs(m) && m.awoken && !m.started)
				{
					m.started = true;
					Send(m, "Start");
				}
			Triggers();
			// Only Update and then OnGUI are sent each frame here. FixedUpdate and LateUpdate are
			// never sent, unlike Unity.
			foreach (MonoBehaviour m in all)
				if (Runs(m) && m.started)
					Send(m, "Update");
			foreach (Pending p in invokes.Where(p => p.due <= time).OrderBy(p => p.due).ToList())
			{
				invokes.Remove(p);
				if (!p.target)
					continue;
				MethodInfo method = Method(p.target.GetType(), p.method, Type.EmptyTypes);
				if (method == null)
					Debug.Log($"Trying to Invoke method: {p.target.GetType().Name}.{p.method} couldn't be called.");
				else
					Call(p.target, method, null);
			}
			drawn.Clear();
			GUI.Reset();
			foreach (MonoBehaviour m in all)
				if (Runs(m) && m.started)
					Send(m, "OnGUI");
			Input.mouse_up = false;
			Input.scroll = 0;
			gui_click = null;
			foreach (Object o in destroy_queue.ToList())
				Remove(o);
			destroy_queue.Clear();
			if (load_level != null)
			{
				string name = load_level;
				load_level = null;
				foreach (GameObject go in objects.Where(go => go.transform.parent == null && !go.keep).ToList())
					Remove(go);
				touching.Clear();
				if (scenes.TryGetValue(name, out Action build))
					build();
			}
		}

		static bool Runs(MonoBehaviour m) => m && m.enabled && m.gameObject.activeInHierarchy;

		static List<MonoBehaviour> Behaviours() => objects.Where(o => !o.destroyed).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

		internal static IEnumerable<Collider> Colliders() => objects.Where(o => !o.destroyed).SelectMany(o => o.components.OfType<Collider>()).Where(c => c.live).ToList();

		static IEnumerable<Transform> Tree(Transform t) => new[] { t }.Concat(t.children.ToList().SelectMany(Tree));

		static void Triggers()
		{
			List<Collider> all = Colliders().ToList();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					Transform ra = a.transform.root, rb = b.transform.root;
					if ((!a.isTrigger && !b.isTrigger) || ra == rb || (!ra.GetComponent<Rigidbody>() && !rb.GetComponent<Rigidbody>()) || !Physics.Overlap(a, b))
						continue;
					// Overlapping pairs get OnTriggerStay every frame and OnTriggerExit once they
					// part. OnTriggerEnter is never sent, unlike Unity, which sends it on the
					// first frame of contact.
					now.Add((a, b));
					SendAll(a.gameObject, "OnTriggerStay", b);
					SendAll(b.gameObject, "OnTriggerStay", a);
				}
			foreach ((Collider a, Collider b) in touching)
				if (!now.Contains((a, b)) && a && b)
				{
					SendAll(a.gameObject, "OnTriggerExit", b);
					SendAll(b.gameObject, "OnTriggerExit", a);
				}
			touching = now;
		}

		static void SendAll(GameObject go, string name, Collider other)
		{
			foreach (MonoBehaviour m in go.components.OfType<MonoBehaviour>().ToList())
			{
				MethodInfo method = m ? Method(m.GetType(), name, new[] { typeof(Collider) }) : null;
				if (method != null)
					Call(m, method, new object[] { other });
			}
		}

		static void Send(MonoBehaviour m, string name)
		{
			MethodInfo method = Method(m.GetType(), name, Type.EmptyTypes);
			if (method != null)
				Call(m, method, null);
		}

		static MethodInfo Method(Type type, string name, Type[] parameters)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, parameters, null);
				if (m != null)
					return m;
			}
			return null;
		}

		// The engine logs an exception in a script and goes on with the frame.
		static void Call(MonoBehaviour m, MethodInfo method, object[] args)
		{
			try
			{
				method.Invoke(m, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.Log($"Exception in {m.GetType().Name}.{method.Name}: {e.InnerException}");
			}
		}

		internal static void Destroy(Object o)
		{
			if (o)
				destroy_queue.Add(o);
		}

		static void Remove(Object o)
		{
			if (!o)
				return;
			if (o is GameObject go)
			{
				foreach (Transform t in Tree(go.transform))
				{
					t.destroyed = t.gameObject.destroyed = true;
					foreach (Component c in t.gameObject.components)
						c.destroyed = true;
					objects.Remove(t.gameObject);
				}
				go.transform.parent?.children.Remove(go.transform);
			}
			else if (o is Component c)
			{
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
		}

		internal static void AddInvoke(MonoBehaviour m, string method, float delay) => invokes.Add(new Pending { target = m, method = method, due = time + delay });

		// Instantiate: the copy gets its own children and components; public and serialized fields are
		// copied, lists, arrays and serializable classes deep, and references into the copied tree
		// point at the copies. Awake runs on the copy at once.
		internal static Object Clone(Object original, Vector3? position, Quaternion rotation)
		{
			// Only a GameObject or a Component can be cloned in this stub. Any other Object fails
			// this cast, unlike Unity, which can instantiate any Object.
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>();
			List<(Component, Component)> pairs = new List<(Component, Component)>();
			GameObject copy = CloneTree(source, map, pairs);
			foreach ((Component from, Component to) in pairs)
			{
				CopyFields(from, to, map);
				if (from is Behaviour b)
					((Behaviour)to).enabled = b.enabled;
			}
			copy.name = source.name + "(Clone)";
			// The copy is always made active, unlike Unity, where a clone of an inactive object
			// stays inactive.
			copy.active = true;
			copy.transform.localScale = source.transform.lossyScale;
			copy.transform.position = position ?? source.transform.position;
			copy.transform.rotation = position == null ? source.transform.rotation : rotation;
			foreach ((Component _, Component to) in pairs)
				if (to is MonoBehaviour m && m.gameObject.activeInHierarchy && !m.awoken)
				{
					m.awoken = true;
					Send(m, "Awake");
				}
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject source, Dictionary<object, object> map, List<(Component, Component)> pairs)
		{
			GameObject copy = new GameObject(source.name) { tag = source.tag, active = source.active };
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components.Where(c => !c.destroyed))
			{
				Component to = copy.AddComponent(c.GetType());
				map[c] = to;
				pairs.Add((c, to));
			}
			foreach (Transform child in source.transform.children.Where(c => c))
			{
				GameObject child_copy = CloneTree(child.gameObject, map, pairs);
				child_copy.transform.parent = copy.transform;
				child_copy.transform.localPosition = child.localPosition;
				child_copy.transform.localRotation = child.localRotation;
			}
			return copy;
		}

		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			for (Type t = from.GetType(); t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
						f.SetValue(to, Copy(f.GetValue(from), map));
		}

		static object Copy(object value, Dictionary<object, object> map)
		{
			if (value == null || value is string)
				return value;
			if (value is Object o)
				return map.TryGetValue(o, out object c) ? c : o;
			Type t = value.GetType();
			if (value is Array a)
			{
				Array b = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
					b.SetValue(Copy(a.GetValue(i), map), i);
				return b;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(t);
				foreach (object item in (IList)value)
					list.Add(Copy(item, map));
				return list;
			}
			if (!t.IsValueType && t.IsDefined(typeof(SerializableAttribute), false))
			{
				object copy = Activator.CreateInstance(t, true);
				CopyFields(value, copy, map);
				return copy;
			}
			// Any other public or serialized value, such as a Dictionary, is shared with the copy
			// by reference, and public fields marked NonSerialized are copied too. Unity's
			// Instantiate instead leaves fields it cannot serialize at their initial values.
			return value;
		}
	}
}
