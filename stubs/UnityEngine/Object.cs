// Stand-in for the engine's object model (UnityEngine.Object, GameObject, Component, Behaviour, MonoBehaviour): plain objects driven by Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }
	public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSave = 4, NotEditable = 8, HideAndDontSave = 13 }

	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute {}
	/// <summary>
	/// The required type is discarded and AddComponent never reads this attribute. So a required
	/// component is not added on its own, as Unity does when the component is added.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public class RequireComponent : Attribute { public RequireComponent(Type t) {} }
	[AttributeUsage(AttributeTargets.Class)] public class AddComponentMenu : Attribute { public AddComponentMenu(string menu) {} }

	public class Object
	{
		internal bool destroyed;
		internal string objectName = "";
		static int nextId;
		readonly int id = ++nextId;
		public HideFlags hideFlags;

		public virtual string name { get { return objectName; } set { objectName = value; } }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && destroyed; }
		public override int GetHashCode() { return id; }

		public static void Destroy(Object o) { Engine.Destroy(o, 0); }
		public static void Destroy(Object o, float t) { Engine.Destroy(o, t); }
		public static void DontDestroyOnLoad(Object o)
		{
			GameObject go = o is Component ? ((Component)o).gameObject : o as GameObject;
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
		}
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Instantiate(original, position, rotation); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Instantiate(original, null, null); }
		public static Object FindObjectOfType(Type t) { return Engine.FindObjects(t).FirstOrDefault(); }
		public static Object[] FindObjectsOfType(Type t)
		{
			List<Object> found = Engine.FindObjects(t).ToList();
			Array a = Array.CreateInstance(t, found.Count);
			for (int i = 0; i < found.Count; i++) a.SetValue(found[i], i);
			return (Object[])a;
		}
		public static T[] FindObjectsOfType<T>() where T : Object { return (T[])FindObjectsOfType(typeof(T)); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keepOnLoad, isPrefab, activeSelfFlag = true;
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") {}
		public GameObject(string name, params Type[] types)
		{
			objectName = name;
			isPrefab = Engine.prefabDepth > 0;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			if (!isPrefab) Engine.Register(this);
			foreach (Type t in types) AddComponent(t);
		}

		public bool activeSelf { get { return activeSelfFlag; } }
		public bool activeInHierarchy { get { return !destroyed && activeSelfFlag && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		public void SetActive(bool value)
		{
			if (activeSelfFlag == value) return;
			bool was = activeInHierarchy;
			activeSelfFlag = value;
			if (isPrefab) return;
			Engine.Print((value ? "show " : "hide ") + Engine.PathOf(this));
			if (was != activeInHierarchy) Engine.ActiveChanged(this, activeInHierarchy);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type t)
		{
			Component c = (Component)Activator.CreateInstance(t, true);
			c.gameObject = this;
			components.Add(c);
			Engine.Added(c);
			return c;
		}
		public Component GetComponent(Type t) { return components.FirstOrDefault(c => t.IsInstanceOfType(c) && !c.destroyed); }
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component[] GetComponents(Type t) { return components.Where(c => t.IsInstanceOfType(c) && !c.destroyed).ToArray(); }
		public T GetComponentInChildren<T>() { return transform.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return transform.GetComponentsInChildren<T>(includeInactive); }

		public void SendMessage(string method, object value = null, SendMessageOptions o = SendMessageOptions.RequireReceiver) { Engine.Send(this, method, value, o, false); }
		public void SendMessage(string method, SendMessageOptions o) { Engine.Send(this, method, null, o, false); }
		public void BroadcastMessage(string method, SendMessageOptions o) { Engine.Send(this, method, null, o, true); }
		/// <summary>
		/// Only the strings are compared, so an undefined tag simply gives false here. Unity
		/// reports an error for a tag that is not defined.
		/// </summary>
		public bool CompareTag(string t) { return tag == t; }

		public static GameObject Find(string path) { return Engine.Find(path); }
		public static GameObject FindGameObjectWithTag(string t) { return Engine.All().FirstOrDefault(g => g.tag == t && g.activeInHierarchy); }
		/// <summary>
		/// Every type but Sphere gets a BoxCollider, and the MeshFilter is given no mesh. Unity
		/// gives Capsule and Cylinder a CapsuleCollider, gives Plane and Quad a MeshCollider, and
		/// assigns each primitive its mesh.
		/// </summary>
		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			GameObject g = new GameObject(type.ToString());
			g.AddComponent<MeshFilter>();
			g.AddComponent<MeshRenderer>();
			if (type == PrimitiveType.Sphere) g.AddComponent<SphereCollider>(); else g.AddComponent<BoxCollider>();
			return g;
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get { return go; } internal set { go = value; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }

		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T)); }
		public Component GetComponentInChildren(Type t) { return Engine.Tree(go, false).SelectMany(g => g.components).FirstOrDefault(c => t.IsInstanceOfType(c) && !c.destroyed); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return Engine.Tree(go, includeInactive).SelectMany(g => g.components).OfType<T>().ToArray(); }
		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent) { T c = t.gameObject.GetComponent<T>(); if (c != null) return c; }
			return default(T);
		}
		public void SendMessage(string method, object value = null, SendMessageOptions o = SendMessageOptions.RequireReceiver) { go.SendMessage(method, value, o); }
		public void SendMessage(string method, SendMessageOptions o) { go.SendMessage(method, null, o); }
		public bool CompareTag(string t) { return go.tag == t; }

		public Renderer renderer { get { return go.renderer; } }
		public AudioSource audio { get { return go.audio; } }
		public Rigidbody rigidbody { get { return go.rigidbody; } }
		public Collider collider { get { return go.collider; } }
		public Camera camera { get { return go.camera; } }
		public ParticleSystem particleSystem { get { return go.particleSystem; } }
	}

	public class Behaviour : Component
	{
		internal bool enabledFlag = true;
		public bool enabled
		{
			get { return enabledFlag; }
			set
			{
				if (enabledFlag == value) return;
				enabledFlag = value;
				if (go != null && !go.isPrefab && go.activeInHierarchy) Engine.EnabledChanged(this, value);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string method, object value = null)
		{
			return Engine.StartCoroutine(this, (IEnumerator)Engine.Invoke(this, method, value), method);
		}
		public void StopAllCoroutines() { Engine.StopCoroutines(this, null); }
		public void Invoke(string method, float time) { Engine.AddInvoke(this, method, time, -1); }
	}
}
