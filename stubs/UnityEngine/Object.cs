// Stand-in for the Unity engine (UnityEngine): objects, game objects, components and the
// hierarchy, with the look-ups the scripts use. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// Like Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		/// <summary>
		/// Compares references only, so a destroyed object is not Equals to null, unlike Unity,
		/// whose Equals treats it as null just as == does.
		/// </summary>
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		/// <summary>
		/// Clones the whole hierarchy; references that point inside it are re-pointed to the clones.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object
		{
			// Only a GameObject or a component can be cloned here; a ScriptableObject fails the
			// cast, unlike Unity, which clones it too.
			GameObject source = original is Component c ? c.gameObject : (GameObject)(Object)original;
			var map = new Dictionary<Object, Object>();
			GameObject clone = GameObject.CloneTree(source, null, map);
			clone.name = source.name + "(Clone)";
			foreach (var pair in map)
				if (pair.Key is Component)
					GameObject.CopyFields(pair.Key, pair.Value, map);
			foreach (var go in clone.Tree())
				Player.Register(go);
			if (!Player.building)
				foreach (var go in clone.Tree().ToList())
					Player.WakeAll(go);
			return (T)map[original];
		}

		/// <summary>
		/// Destroys at once, unlike Unity, which waits until the end of the frame; a Transform is
		/// removed too, where Unity refuses to destroy it.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj == null) return;
			if (obj is GameObject go) go.DestroyTree();
			else if (obj is Component c) c.gameObject.RemoveComponent(c);
			else obj.destroyed = true;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target is Component c ? c.gameObject : (GameObject)target;
			go.Root().keep = true;
		}

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

		/// <summary>Only components on active objects are found; null when there is none.</summary>
		public static Object FindObjectOfType(Type type)
		{
			return Player.live.Where(g => g.activeInHierarchy).SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keep;
		bool active = true;

		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>
		/// With no name given the object is called GameObject, unlike Unity, which names it New
		/// Game Object.
		/// </summary>
		public GameObject(string name = "GameObject", params Type[] types) : this(name, types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform())
		{
			Player.Register(this);
			foreach (Type t in types)
				if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
		}

		GameObject(string name, Transform t)
		{
			this.name = name;
			transform = t;
			t.gameObject = this;
			components.Add(t);
		}

		internal IEnumerable<GameObject> Tree()
		{
			yield return this;
			foreach (var child in transform.children.ToList())
				foreach (var go in child.gameObject.Tree()) yield return go;
		}

		internal GameObject Root() { return transform.parent == null ? this : transform.parent.gameObject.Root(); }

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (!Player.building && Player.live.Contains(this) && activeInHierarchy) Player.Wake(c);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			return Tree().Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
		}

		/// <summary>Finds an active object by name.</summary>
		public static GameObject Find(string name) { return Player.live.FirstOrDefault(g => g.name == name && g.activeInHierarchy); }

		public void SetActive(bool value)
		{
			if (active == value) return;
			var before = Tree().Select(g => g.activeInHierarchy).ToList();
			active = value;
			Activated(before);
		}

		/// <summary>Wakes or disables the scripts of the objects whose activeInHierarchy changed.</summary>
		internal void Activated(List<bool> before)
		{
			if (Player.building || !Player.live.Contains(this)) return;
			int i = 0;
			foreach (var go in Tree().ToList())
			{
				if (before[i++] == go.activeInHierarchy) continue;
				foreach (var b in go.components.OfType<Behaviour>().ToList())
				{
					if (go.activeInHierarchy) Player.Wake(b);
					else if (b.awoken && b.enabled) Player.Call(b, "OnDisable");
				}
			}
		}

		internal void RemoveComponent(Component c)
		{
			if (c is Behaviour b && b.awoken)
			{
				if (b.enabled && activeInHierarchy) Player.Call(b, "OnDisable");
				Player.Call(b, "OnDestroy");
			}
			c.destroyed = true;
			components.Remove(c);
		}

		internal void DestroyTree()
		{
			foreach (var go in Tree().ToList())
			{
				foreach (var c in go.components.ToList()) go.RemoveComponent(c);
				go.destroyed = true;
				Player.live.Remove(go);
			}
			if (transform.parent != null) transform.parent.children.Remove(transform);
		}

		internal static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var clone = new GameObject(source.name, (Transform)Activator.CreateInstance(source.transform.GetType()));
			clone.active = source.active;
			map[source] = clone;
			map[source.transform] = clone.transform;
			clone.transform.position = source.transform.position;
			clone.transform.localScale = source.transform.localScale;
			if (parent != null) clone.transform.SetParent(parent);
			foreach (var c in source.components.Skip(1))
			{
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.gameObject = clone;
				clone.components.Add(copy);
				map[c] = copy;
			}
			foreach (var child in source.transform.children)
				CloneTree(child.gameObject, clone.transform, map);
			return clone;
		}

		/// <summary>
		/// Copies the script's own fields. Unity objects and arrays of them are re-pointed into the
		/// clone; events start empty, as Unity does not copy listeners added at run time.
		/// </summary>
		internal static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Transform); t = t.BaseType)
			{
				if (t == typeof(Behaviour) || t == typeof(MonoBehaviour)) continue;
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(from);
					if (v is Object o && map.ContainsKey(o)) v = map[o];
					else if (v is Object[] arr)
					{
						var copy = (Object[])arr.Clone();
						for (int i = 0; i < copy.Length; i++)
							if (copy[i] != null && map.ContainsKey(copy[i])) copy[i] = map[copy[i]];
						v = copy;
					}
					else if (v is Events.UnityEventBase) v = Activator.CreateInstance(v.GetType());
					// Other values are shared with the source, lists and plain class objects
					// included, and private unserialized fields are copied too, unlike Unity,
					// which copies only serialized data, and that deeply.
					f.SetValue(to, v);
				}
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Transform parent { get; private set; }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		public void SetParent(Transform p)
		{
			var before = gameObject.Tree().Select(g => g.activeInHierarchy).ToList();
			if (parent != null) parent.children.Remove(this);
			parent = p;
			if (p != null) p.children.Add(this);
			gameObject.Activated(before);
		}
	}

	public class RectTransform : Transform { }

	public class Behaviour : Component
	{
		internal bool awoken, started;
		bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if (awoken && gameObject.activeInHierarchy) Player.Call(this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return Player.StartCoroutine(this, routine); }
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
		/// <summary>
		/// Only runs the constructor, unlike Unity, which also calls Awake and OnEnable on the new
		/// asset.
		/// </summary>
		public static ScriptableObject CreateInstance(Type type) { return (ScriptableObject)Activator.CreateInstance(type, true); }
	}
}
