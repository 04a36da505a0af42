// Stand-in for Unity's object model (UnityEngine.Object, GameObject, Component, Behaviour, MonoBehaviour):
// names, hierarchy, active flag, layer, tag, components, "fake null" for destroyed objects, Instantiate as a
// deep copy of a GameObject tree, messages by reflection. No rendering; the host drives it through Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class SerializeField : Attribute { }

	public class Object
	{
		static int nextId;
		readonly int instanceId = ++nextId;
		string objectName = "";
		internal bool destroyed;
		internal bool keptOnLoad;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return !IsNull(o); }

		public override bool Equals(object o) { return o is Object other ? this == other : o == null && destroyed; }

		public override int GetHashCode() { return instanceId; }

		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static Object Instantiate(Object original)
		{
			return Instantiate(original, null, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Instantiate(original, (Vector3?) position, (Quaternion?) rotation);
		}

		static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			if (IsNull(original)) throw new ArgumentException("The thing you want to instantiate is null.");
			// Any other kind of Object, such as a PhysicMaterial, fails this cast with an
			// InvalidCastException in this stub, unlike Unity, which can instantiate any Object.
			GameObject source = original as GameObject ?? ((Component) original).gameObject;
			GameObject copy = Cloner.Clone(source);
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			if (original is Component) return copy.GetComponent(original.GetType());
			return copy;
		}

		public static void Destroy(Object obj) { Destroy(obj, 0); }

		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			if (t > 0) Engine.DestroyLater(obj, Time.time + t);
			else Engine.DestroyNow(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.keptOnLoad = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			return FindObjectsOfType(type).FirstOrDefault();
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in Engine.LiveObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (type == typeof(GameObject)) found.Add(go);
				else found.AddRange(go.components.Where(c => type.IsInstanceOfType(c) && !c.destroyed));
			}
			Array typed = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) typed.SetValue(found[i], i);
			return (Object[]) typed;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal readonly bool isPrefab;
		bool activeSelf = true;
		/// <summary>
		/// Any int is accepted here, unlike Unity, which rejects layers outside 0 to 31;
		/// Physics.Raycast shifts 1 left by this value to test its mask.
		/// </summary>
		public int layer;
		/// <summary>
		/// Any string is taken as a tag in this stub, unlike Unity, which throws when a tag not
		/// defined in the project is assigned.
		/// </summary>
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			isPrefab = Resources.building;
			components.Add(new Transform { gameObjectRef = this });
			Engine.Register(this);
		}

		public GameObject(string name, params Type[] types) : this(name)
		{
			foreach (Type t in types) AddComponent(t);
		}

		public Transform transform { get { return (Transform) components[0]; } }
		public GameObject gameObject { get { return this; } }

		public bool active
		{
			get { return activeInHierarchy; }
			set { SetActive(value); }
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (activeSelf == value) return;
			bool was = activeInHierarchy;
			activeSelf = value;
			// Only activation is reported; turning an object off calls nothing here, unlike Unity,
			// which sends OnDisable to the enabled scripts of the object and of its active
			// children.
			if (!was && activeInHierarchy) Engine.Activated(this);
		}

		public bool CompareTag(string t) { return tag == t; }

		public Component AddComponent(Type type)
		{
			Component c = (Component) Activator.CreateInstance(type);
			c.gameObjectRef = this;
			components.Add(c);
			if (activeInHierarchy && !isPrefab) Messages.Awaken(c);
			return c;
		}

		public Component AddComponent(string className) { return AddComponent(Messages.FindType(className)); }

		public T AddComponent<T>() where T : Component { return (T) AddComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
		}

		public Component GetComponent(string className)
		{
			return components.FirstOrDefault(c => c.GetType().Name == className && !c.destroyed);
		}

		public T GetComponent<T>() where T : Component { return (T) GetComponent(typeof(T)); }

		public Component[] GetComponents(Type type)
		{
			return Typed(type, components.Where(c => type.IsInstanceOfType(c) && !c.destroyed));
		}

		public Component GetComponentInChildren(Type type)
		{
			return GetComponentsInChildren(type).FirstOrDefault(c => c.gameObject.activeInHierarchy);
		}

		public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }

		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			List<Component> found = new List<Component>();
			Collect(type, includeInactive, found);
			return Typed(type, found);
		}

		public T[] GetComponentsInChildren<T>() where T : Component { return (T[]) GetComponentsInChildren(typeof(T)); }

		void Collect(Type type, bool includeInactive, List<Component> found)
		{
			if (!includeInactive && !activeInHierarchy) return;
			found.AddRange(components.Where(c => type.IsInstanceOfType(c) && !c.destroyed));
			foreach (Transform child in transform) child.gameObject.Collect(type, includeInactive, found);
		}

		static Component[] Typed(Type type, IEnumerable<Component> items)
		{
			List<Component> list = items.ToList();
			Array typed = Array.CreateInstance(type, list.Count);
			for (int i = 0; i < list.Count; i++) typed.SetValue(list[i], i);
			return (Component[]) typed;
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }

		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }

		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool answered = activeInHierarchy && Messages.Send(this, methodName, value);
			if (!answered && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
		{
			bool answered = false;
			for (Transform t = transform; t != null; t = t.parent)
				answered |= t.gameObject.activeInHierarchy && Messages.Send(t.gameObject, methodName, value);
			if (!answered && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessageUpwards " + methodName + " has no receiver!");
		}

		public void SendMessageUpwards(string methodName, SendMessageOptions options) { SendMessageUpwards(methodName, null, options); }

		public void SendMessageUpwards(string methodName) { SendMessageUpwards(methodName, null, SendMessageOptions.RequireReceiver); }

		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string[] parts = name.Trim('/').Split('/');
				foreach (GameObject root in Engine.LiveObjects().Where(g => g.transform.parent == null && g.name == parts[0] && g.activeInHierarchy))
				{
					Transform found = root.transform.Find(string.Join("/", parts.Skip(1)));
					if (parts.Length == 1) return root;
					if (found != null && found.gameObject.activeInHierarchy) return found.gameObject;
				}
				return null;
			}
			return Engine.LiveObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		public static GameObject FindWithTag(string tag)
		{
			return Engine.LiveObjects().FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
		}

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
	}

	public class Component : Object
	{
		internal GameObject gameObjectRef;

		public GameObject gameObject { get { return gameObjectRef; } }
		public Transform transform { get { return gameObjectRef.transform; } }

		public override string name { get { return gameObjectRef.name; } set { gameObjectRef.name = value; } }

		public string tag { get { return gameObjectRef.tag; } set { gameObjectRef.tag = value; } }

		public bool CompareTag(string t) { return gameObjectRef.CompareTag(t); }

		public Component GetComponent(Type type) { return gameObjectRef.GetComponent(type); }
		public Component GetComponent(string className) { return gameObjectRef.GetComponent(className); }
		public T GetComponent<T>() where T : Component { return gameObjectRef.GetComponent<T>(); }
		public Component[] GetComponents(Type type) { return gameObjectRef.GetComponents(type); }
		public Component GetComponentInChildren(Type type) { return gameObjectRef.GetComponentInChildren(type); }
		public Component[] GetComponentsInChildren(Type type) { return gameObjectRef.GetComponentsInChildren(type); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive) { return gameObjectRef.GetComponentsInChildren(type, includeInactive); }
		public T[] GetComponentsInChildren<T>() where T : Component { return gameObjectRef.GetComponentsInChildren<T>(); }

		public void SendMessage(string methodName) { gameObjectRef.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { gameObjectRef.SendMessage(methodName, value); }
		public void SendMessage(string methodName, SendMessageOptions options) { gameObjectRef.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { gameObjectRef.SendMessage(methodName, value, options); }
		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options) { gameObjectRef.SendMessageUpwards(methodName, value, options); }
		public void SendMessageUpwards(string methodName, SendMessageOptions options) { gameObjectRef.SendMessageUpwards(methodName, options); }
		public void SendMessageUpwards(string methodName) { gameObjectRef.SendMessageUpwards(methodName); }

		public Rigidbody rigidbody { get { return gameObjectRef.rigidbody; } }
		public Collider collider { get { return gameObjectRef.collider; } }
		public Renderer renderer { get { return gameObjectRef.renderer; } }
		public Camera camera { get { return gameObjectRef.camera; } }
		public AudioSource audio { get { return gameObjectRef.audio; } }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if (value && this is MonoBehaviour && awoken && gameObject.activeInHierarchy) Messages.Call(this, "OnEnable");
				// OnDisable is sent here even when the object is inactive, unlike Unity, which
				// sends it only to a behaviour that was both active and enabled.
				if (!value && this is MonoBehaviour && awoken) Messages.Call(this, "OnDisable");
			}
		}

		internal bool awoken;
		internal bool started;
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time) { Engine.Schedule(this, methodName, Time.time + time); }

		public void CancelInvoke() { Engine.Unschedule(this, null); }

		public void CancelInvoke(string methodName) { Engine.Unschedule(this, methodName); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }

		public static void print(object message) { Debug.Log(message); }
	}

	public class Coroutine
	{
		internal IEnumerator routine;
		internal MonoBehaviour owner;
	}

	/// <summary>Messages by reflection, as Unity sends them to a GameObject's scripts.</summary>
	internal static class Messages
	{
		static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();
		static Dictionary<string, Type> types;

		internal static MethodInfo Find(Type type, string name)
		{
			lock (cache)
			{
				if (cache.TryGetValue((type, name), out MethodInfo m)) return m;
				m = null;
				for (Type t = type; t != null && m == null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(x => x.Name == name && x.GetParameters().Length <= 1)
						.OrderBy(x => x.GetParameters().Length).FirstOrDefault();
				cache[(type, name)] = m;
				return m;
			}
		}

		internal static object Call(Component c, string name, object value = null)
		{
			MethodInfo m = Find(c.GetType(), name);
			if (m == null) return null;
			object result;
			try
			{
				result = m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { Coerce(value, m.GetParameters()[0].ParameterType) });
			}
			catch (TargetInvocationException e)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
			if (result is IEnumerator routine && c is MonoBehaviour mb) Engine.StartCoroutine(mb, routine);
			return result;
		}

		static object Coerce(object value, Type type)
		{
			if (value == null || type.IsInstanceOfType(value)) return value;
			if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(type)) return Convert.ChangeType(value, type);
			return value;
		}

		internal static bool Send(GameObject go, string name, object value)
		{
			bool answered = false;
			foreach (Component c in go.components.ToArray())
			{
				if (c.destroyed || !(c is MonoBehaviour) || Find(c.GetType(), name) == null) continue;
				answered = true;
				Call(c, name, value);
			}
			return answered;
		}

		internal static void Awaken(Component c)
		{
			if (!(c is Behaviour b) || b.awoken) return;
			b.awoken = true;
			if (!(c is MonoBehaviour)) return;
			Call(c, "Awake");
			if (b.enabled && !c.destroyed) Call(c, "OnEnable");
		}

		internal static Type FindType(string className)
		{
			if (types == null)
				types = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); } })
					.Where(t => typeof(Component).IsAssignableFrom(t)).GroupBy(t => t.Name).ToDictionary(g => g.Key, g => g.First());
			if (types.TryGetValue(className, out Type type)) return type;
			types = null;
			throw new ArgumentException("AddComponent: no script class named " + className);
		}
	}

	/// <summary>Instantiate: a deep copy of a GameObject tree, its components' fields copied and references
	/// inside the tree pointing at the copy (private fields keep their initial values, as Unity's serializer does).</summary>
	internal static class Cloner
	{
		internal static GameObject Clone(GameObject source)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			bool building = Resources.building;
			Resources.building = false;
			GameObject copy;
			try { copy = CopyTree(source, null, map); }
			finally { Resources.building = building; }
			foreach (KeyValuePair<Object, Object> pair in map.ToList())
				if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component) pair.Value, map);
			if (!building) foreach (Component c in map.Values.OfType<Component>().ToList())
					if (c.gameObject.activeInHierarchy) Messages.Awaken(c);
			return copy;
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(parent == null ? source.name + "(Clone)" : source.name);
			go.layer = source.layer;
			go.tag = source.tag;
			if (!source.activeInHierarchy && (parent == null || parent.gameObject.activeInHierarchy)) go.SetActive(false);
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.parent = parent;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components.Skip(1).Where(c => !c.destroyed))
			{
				Component nc = (Component) Activator.CreateInstance(c.GetType());
				nc.gameObjectRef = go;
				go.components.Add(nc);
				map[c] = nc;
			}
			foreach (Transform child in source.transform.Children()) CopyTree(child.gameObject, go.transform, map);
			if (!source.activeInHierarchy && parent == null) go.SetActive(false);
			return go;
		}

		internal static IEnumerable<FieldInfo> Fields(Type type)
		{
			for (Type t = type; t != null && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField)) || t.Assembly == typeof(Object).Assembly))
						yield return f;
		}

		static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in Fields(from.GetType()))
				if (Serialized(f.FieldType)) f.SetValue(to, CopyValue(f.GetValue(from), map));
			if (from is Behaviour b) ((Behaviour) to).enabled = b.enabled;
		}

		// What Unity's serializer copies: plain values, references to objects, arrays of these, and the
		// game's own [Serializable] classes (copied field by field); anything else keeps the copy's own value.
		static bool Serialized(Type type)
		{
			if (type.IsArray) return Serialized(type.GetElementType());
			// A List<T> field is neither an array nor a value type, and its type's namespace
			// starts with System, so Plain rejects it and the copy keeps its own list, unlike
			// Unity, which copies lists of serializable items.
			return type.IsValueType || type == typeof(string) || typeof(Object).IsAssignableFrom(type) || Plain(type);
		}

		static bool Plain(Type type)
		{
			return type.IsClass && type.IsSerializable && !(type.Namespace ?? "").StartsWith("System");
		}

		static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : value;
			if (value is Array array)
			{
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
				return copy;
			}
			if (value != null && Plain(value.GetType()))
			{
				object copy = Activator.CreateInstance(value.GetType());
				CopyFields(value, copy, map);
				return copy;
			}
			return value;
		}
	}
}
