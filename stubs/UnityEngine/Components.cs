// Stand-in for the engine's built-in components: rendering, sound, animation and physics keep what they are told and draw, play and simulate nothing; a NavMeshAgent walks straight to its destination.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object { public int width = 1, height = 1; }
	public class Texture2D : Texture
	{
		public Texture2D(int w, int h) { width = w; height = h; }
		public Texture2D(int w, int h, TextureFormat f, bool mipmap) : this(w, h) {}
		public Color[] pixels = new Color[0];
		public void SetPixels(Color[] c) { pixels = c; }
		public void Apply() {}
	}
	/// <summary>
	/// Any name gives a new shader here, whereas Unity returns null for a shader it cannot find.
	/// </summary>
	public class Shader : Object { public static Shader Find(string name) { return new Shader { name = name }; } }
	public class Material : Object
	{
		readonly Dictionary<string, object> props = new Dictionary<string, object>();
		public Material() {}
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
		public void SetColor(string n, Color c) { if (n == "_Color") color = c; else props[n] = c; }
		public Color GetColor(string n) { object v; return n == "_Color" ? color : props.TryGetValue(n, out v) ? (Color)v : Color.white; }
		public bool HasProperty(string n) { return n == "_Color" || n == "_MainTex" || props.ContainsKey(n); }
		public void SetTextureOffset(string n, Vector2 o) { if (n == "_MainTex") mainTextureOffset = o; }
	}
	public class Mesh : Object { public Vector3[] vertices = new Vector3[0]; public Color[] colors = new Color[0]; }
	public class MeshFilter : Component { public Mesh mesh = new Mesh(), sharedMesh; }
	public class Renderer : Component
	{
		public bool enabled = true;
		Material mat;
		public Material material { get { return mat ?? (mat = new Material()); } set { mat = value; } }
		/// <summary>
		/// Both properties share one material in this stub. In Unity, reading material gives the
		/// renderer its own copy, so changing it leaves sharedMaterial and other renderers as they
		/// were.
		/// </summary>
		public Material sharedMaterial { get { return material; } set { material = value; } }
	}
	public class MeshRenderer : Renderer {}
	public class GUITexture : Behaviour { public Color color = Color.white; public Texture texture; }
	public class TextMesh : Component { public string text = ""; public Color color = Color.white; }

	public class Light : Behaviour { public Color color = Color.white; }
	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Stop(bool withChildren) { Stop(); }
		public void Clear() {}
	}
	public class Animation : Behaviour
	{
		public string playing;
		public void Stop() { playing = null; }
	}

	public class AudioClip : Object { public float length = 1; }
	public class AudioListener : Behaviour { public static bool pause; }
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, time;
		public bool loop;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Once playing, the source stays playing until Stop, even past the clip's length without
		/// loop. In Unity, isPlaying turns false when a clip that does not loop ends.
		/// </summary>
		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip c) {}
		public void PlayOneShot(AudioClip c, float v) {}
	}

	public struct AnimatorStateInfo
	{
		internal string stateName;
		public float normalizedTime, length;
		public int nameHash { get { return Animator.StringToHash(stateName ?? ""); } }
		public bool IsName(string n) { return stateName == n || (stateName != null && stateName.EndsWith("." + n)); }
	}
	public struct AnimationInfo { public AnimationClip clip; }
	public class AnimationClip : Object { public float length = 1; }
	public class Animator : Behaviour
	{
		public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		public string state;
		public float speed = 1;
		public int layerCount = 1;
		public static int StringToHash(string n) { unchecked { int h = 17; foreach (char c in n) h = h * 31 + c; return h; } }
		public void SetTrigger(string n) { parameters[n] = true; }
		public void SetFloat(string n, float v) { parameters[n] = v; }
		public void SetFloat(string n, float v, float dampTime, float deltaTime) { SetFloat(n, v); }
		/// <summary>
		/// Here no transition ever runs and the current state always reports normalizedTime 1, so
		/// code that waits for an animation or transition to finish goes on at once; the engine
		/// advances both over time.
		/// </summary>
		public bool IsInTransition(int layer) { return false; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo { stateName = state, normalizedTime = 1, length = 1 }; }
		public AnimatorStateInfo GetNextAnimatorStateInfo(int layer) { return new AnimatorStateInfo(); }
		public AnimationInfo[] GetCurrentAnimationClipState(int layer) { return new AnimationInfo[0]; }
		public void Play(string n, int layer = -1, float t = 0) { state = n; }
		public void CrossFade(string n, float d, int layer = -1, float t = 0) { state = n; }
		public void SetLayerWeight(int layer, float w) {}
		public void ForceStateNormalizedTime(float t) {}
	}

	public class Camera : Behaviour
	{
		public static Camera main { get { return Engine.All().Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); } }
		public float fieldOfView = 60, nearClipPlane = 0.3f, farClipPlane = 1000;
		public float aspect { get { return (float)Screen.width / Screen.height; } }
		// Perspective projection between the world and the screen (pixels, origin bottom left; z = distance).
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 l = transform.InverseTransformPoint(p);
			float t = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			if (l.z == 0) l.z = 0.0001f;
			return new Vector3((l.x / (l.z * t * aspect) + 1) * 0.5f * Screen.width, (l.y / (l.z * t) + 1) * 0.5f * Screen.height, l.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			float t = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			Vector3 l = new Vector3((s.x / Screen.width * 2 - 1) * s.z * t * aspect, (s.y / Screen.height * 2 - 1) * s.z * t, s.z);
			return transform.TransformPoint(l);
		}
		public Ray ScreenPointToRay(Vector3 s)
		{
			Vector3 far = ScreenToWorldPoint(new Vector3(s.x, s.y, 1));
			return new Ray(transform.position, (far - transform.position).normalized);
		}
	}

	// ---- physics: contacts come from the host; rays meet the colliders' boxes ----
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }
	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
		internal virtual Vector3 LocalSize { get { return Vector3.one; } }
		internal virtual Vector3 LocalCenter { get { return Vector3.zero; } }
		public Bounds bounds
		{
			get
			{
				Vector3 s = Vector3.Scale(LocalSize, transform.lossyScale);
				return new Bounds(transform.TransformPoint(LocalCenter), new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)));
			}
		}
		public bool Raycast(Ray ray, out RaycastHit hit, float distance) { return Physics.Hit(this, ray, distance, out hit); }
	}
	public class BoxCollider : Collider { public Vector3 center, size = Vector3.one; internal override Vector3 LocalSize { get { return size; } } internal override Vector3 LocalCenter { get { return center; } } }
	/// <summary>
	/// Spheres and capsules count as their axis-aligned boxes here, unlike the engine's true
	/// shapes, so a ray meets a sphere of radius 0.5 anywhere within a unit cube.
	/// </summary>
	public class SphereCollider : Collider { public Vector3 center; public float radius = 0.5f; internal override Vector3 LocalSize { get { return Vector3.one * radius * 2; } } internal override Vector3 LocalCenter { get { return center; } } }
	public class CapsuleCollider : Collider { public Vector3 center; public float radius = 0.5f, height = 2; internal override Vector3 LocalSize { get { return new Vector3(radius * 2, height, radius * 2); } } internal override Vector3 LocalCenter { get { return center; } } }
	public class CharacterController : Collider { public Vector3 velocity; }
	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }
	public struct ContactPoint { public Vector3 normal; }
	public class Collision
	{
		public Collider collider;
		public Vector3 relativeVelocity;
		public GameObject gameObject { get { return collider.gameObject; } }
	}
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
		public float mass = 1;
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
		public void AddForce(Vector3 f, ForceMode m = ForceMode.Force)
		{
			if (isKinematic) return;
			velocity += m == ForceMode.Impulse ? f / mass : m == ForceMode.VelocityChange ? f : m == ForceMode.Acceleration ? f * Time.fixedDeltaTime : f / mass * Time.fixedDeltaTime;
		}
		public void AddExplosionForce(float force, Vector3 at, float radius, float up = 0, ForceMode m = ForceMode.Force)
		{
			Vector3 d = transform.position - at;
			// The up argument is ignored here, whereas Unity uses it to lift the push. For
			// example, force 100 with radius 10 and the body 5 units away gives 100 × (1 − 0.5) =
			// 50 along the line from the point.
			if (d.magnitude <= radius) AddForce(d.normalized * force * (1 - d.magnitude / radius), m);
		}
	}
	public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126 }
	public enum RigidbodyInterpolation { None, Interpolate, Extrapolate }

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		public static int solverIterationCount = 6;
		public const int DefaultRaycastLayers = -5;
		public static void IgnoreLayerCollision(int a, int b, bool ignore = true) {}
		internal static bool Hit(Collider c, Ray ray, float max, out RaycastHit hit)
		{
			hit = new RaycastHit();
			float d;
			if (!c.enabled || !c.gameObject.activeInHierarchy || !c.bounds.IntersectRay(ray, out d) || d > max) return false;
			hit = new RaycastHit { point = ray.GetPoint(d), distance = d, normal = -ray.direction, collider = c };
			return true;
		}
		public static RaycastHit[] RaycastAll(Ray ray, float max = Mathf.Infinity, int mask = DefaultRaycastLayers)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			// As in the engine, a collider that holds the ray's origin is not met.
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
			{
				RaycastHit h;
				if (((1 << c.gameObject.layer) & mask) != 0 && !c.bounds.Contains(ray.origin) && Hit(c, ray, max, out h)) hits.Add(h);
			}
			return hits.OrderBy(h => h.distance).ToArray();
		}
		public static bool Raycast(Ray ray, out RaycastHit hit, float max = Mathf.Infinity, int mask = DefaultRaycastLayers)
		{
			RaycastHit[] all = RaycastAll(ray, max, mask);
			hit = all.FirstOrDefault();
			return all.Length > 0;
		}
		public static bool Raycast(Vector3 from, Vector3 dir, out RaycastHit hit, float max = Mathf.Infinity, int mask = DefaultRaycastLayers) { return Raycast(new Ray(from, dir), out hit, max, mask); }
		public static bool Raycast(Vector3 from, Vector3 dir, float max = Mathf.Infinity, int mask = DefaultRaycastLayers) { RaycastHit h; return Raycast(new Ray(from, dir), out h, max, mask); }
		public static bool Raycast(Ray ray, float max = Mathf.Infinity, int mask = DefaultRaycastLayers) { RaycastHit h; return Raycast(ray, out h, max, mask); }
		public static RaycastHit[] SphereCastAll(Vector3 from, float radius, Vector3 dir, float max = Mathf.Infinity, int mask = DefaultRaycastLayers)
		{
			return Object.FindObjectsOfType<Collider>().Where(c => c.enabled && ((1 << c.gameObject.layer) & mask) != 0).Select(c =>
			{
				Bounds b = c.bounds;
				b.Expand(radius * 2);
				float d;
				return b.IntersectRay(new Ray(from, dir), out d) && d <= max ? (RaycastHit?)new RaycastHit { point = from + dir.normalized * d, distance = d, collider = c } : null;
			}).Where(h => h.HasValue).Select(h => h.Value).OrderBy(h => h.distance).ToArray();
		}
	}

	// ---- navigation: areas are boxes that the level lays; an agent walks straight to its destination ----
	public struct NavMeshHit { public Vector3 position, normal; public float distance; public int mask; public bool hit; }
	public enum NavMeshPathStatus { PathComplete, PathPartial, PathInvalid }
	public class NavMeshPath { public Vector3[] corners = new Vector3[0]; public NavMeshPathStatus status; }
	public static class NavMesh
	{
		// The layers by name (index = bit) and the level's areas: a box with the layer it belongs to.
		public static readonly List<string> layers = new List<string> { "Default", "Not Walkable", "Jump" };
		public static readonly List<KeyValuePair<Bounds, int>> areas = new List<KeyValuePair<Bounds, int>>();
		/// <summary>
		/// An unknown name is added as a new layer and gets its index, whereas Unity returns -1.
		/// </summary>
		public static int GetNavMeshLayerFromName(string n) { if (!layers.Contains(n)) layers.Add(n); return layers.IndexOf(n); }
		internal static int MaskAt(Vector3 p)
		{
			foreach (KeyValuePair<Bounds, int> a in areas) if (a.Key.Contains(new Vector3(p.x, a.Key.center.y, p.z))) return 1 << a.Value;
			return 1;
		}
		public static bool SamplePosition(Vector3 p, out NavMeshHit hit, float maxDistance, int mask)
		{
			// The point itself comes back whatever maxDistance is, and hit is true even when the
			// mask test fails. Unity moves the point to the nearest place on the mesh and fails
			// beyond maxDistance.
			hit = new NavMeshHit { position = p, mask = MaskAt(p), hit = true };
			return (hit.mask & mask) != 0;
		}
		public static bool CalculatePath(Vector3 from, Vector3 to, int mask, NavMeshPath path)
		{
			path.corners = new[] { from, to };
			path.status = (MaskAt(to) & mask) != 0 ? NavMeshPathStatus.PathComplete : NavMeshPathStatus.PathInvalid;
			return path.status == NavMeshPathStatus.PathComplete;
		}
	}
	public class NavMeshObstacle : Behaviour { public float height = 2; public Vector3 velocity; }
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f, stoppingDistance, height = 2;
		public bool updateRotation = true;
		public int avoidancePriority = 50, walkableMask = -1;
		public bool hasPath { get; private set; }
		public bool pathPending { get { return false; } }
		public bool isStopped { get; private set; }
		public Vector3 velocity { get; set; }
		public NavMeshPathStatus pathStatus { get; private set; }
		Vector3 target;
		public Vector3 destination { get { return target; } set { SetDestination(value); } }
		public Vector3 steeringTarget { get { return target; } }
		public float remainingDistance { get { return hasPath ? Vector3.Distance(Flat(transform.position), Flat(target)) : 0; } }
		static Vector3 Flat(Vector3 v) { return new Vector3(v.x, 0, v.z); }
		public bool SetDestination(Vector3 p)
		{
			target = p;
			hasPath = true; isStopped = false;
			// Walk does not look at pathStatus, so a destination marked PathInvalid is still
			// walked to in a straight line; the engine's agent does not follow an invalid path.
			pathStatus = (NavMesh.MaskAt(p) & walkableMask) != 0 ? NavMeshPathStatus.PathComplete : NavMeshPathStatus.PathInvalid;
			return true;
		}
		public bool CalculatePath(Vector3 p, NavMeshPath path) { return NavMesh.CalculatePath(transform.position, p, walkableMask, path); }
		public void Stop() { isStopped = true; velocity = Vector3.zero; }
		public void Stop(bool stopUpdates) { Stop(); }
		public void ResetPath() { hasPath = false; velocity = Vector3.zero; }
		public bool Warp(Vector3 p) { transform.position = p; hasPath = false; return true; }
		internal void Walk(float dt)
		{
			if (!enabled || !hasPath || isStopped) { velocity = Vector3.zero; return; }
			Vector3 to = Flat(target) - Flat(transform.position);
			float step = speed * dt;
			if (stoppingDistance > 0 && to.magnitude <= stoppingDistance) { velocity = Vector3.zero; return; }
			if (to.magnitude <= Mathf.Max(step, 0.001f))
			{
				transform.position = new Vector3(target.x, transform.position.y, target.z);
				velocity = Vector3.zero;
				hasPath = false;
				return;
			}
			velocity = to.normalized * speed;
			transform.position += to.normalized * step;
			if (updateRotation) transform.rotation = Quaternion.LookRotation(to);
		}
	}
}
