// Stand-in for UnityEngine's plain value types and enums (Color, Rect, Bounds, Ray, Plane, Random, AnimationCurve, LayerMask, KeyCode, ...).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	[Serializable]
	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color red => new Color(1f, 0f, 0f, 1f);
		public static Color green => new Color(0f, 1f, 0f, 1f);
		public static Color white => new Color(1f, 1f, 1f, 1f);
		public static Color black => new Color(0f, 0f, 0f, 1f);
		public static Color clear => new Color(0f, 0f, 0f, 0f);
		public override bool Equals(object o) => o is Color c && r.Equals(c.r) && g.Equals(c.g) && b.Equals(c.b) && a.Equals(c.a);
		public override int GetHashCode() => HashCode.Combine(r, g, b, a);
		public override string ToString() => MathUtil.F("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
	}

	[Serializable]
	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public Vector2 position => new Vector2(x, y);
		public static bool operator ==(Rect l, Rect r) => l.x == r.x && l.y == r.y && l.width == r.width && l.height == r.height;
		public static bool operator !=(Rect l, Rect r) => !(l == r);
		public override bool Equals(object o) => o is Rect r && this == r;
		public override int GetHashCode() => HashCode.Combine(x, y, width, height);
		public override string ToString() => MathUtil.F("(left:{0:F2}, top:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height);
	}

	[Serializable]
	public struct Bounds
	{
		Vector3 c, e;

		public Bounds(Vector3 center, Vector3 size)
		{
			c = center;
			e = size * 0.5f;
		}

		public Vector3 center { get => c; set => c = value; }
		public Vector3 size { get => e * 2f; set => e = value * 0.5f; }
		public Vector3 min { get => c - e; set => SetMinMax(value, max); }
		public Vector3 max { get => c + e; set => SetMinMax(min, value); }

		public void SetMinMax(Vector3 mn, Vector3 mx)
		{
			e = (mx - mn) * 0.5f;
			c = mn + e;
		}

		public void Expand(float amount) => e += Vector3.one * (amount * 0.5f);

		public bool Contains(Vector3 p)
		{
			Vector3 a = min, b = max;
			return p.x >= a.x && p.x <= b.x && p.y >= a.y && p.y <= b.y && p.z >= a.z && p.z <= b.z;
		}

		public bool IntersectRay(Ray ray, out float distance)
		{
			float t0 = float.NegativeInfinity, t1 = float.PositiveInfinity;
			Vector3 o = ray.origin, d = ray.direction, a = min, b = max;
			distance = 0f;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1E-08f)
				{
					if (o[i] < a[i] || o[i] > b[i])
						return false;
					continue;
				}
				float p = (a[i] - o[i]) / d[i], q = (b[i] - o[i]) / d[i];
				t0 = Math.Max(t0, Math.Min(p, q));
				t1 = Math.Min(t1, Math.Max(p, q));
			}
			distance = Math.Max(t0, 0f);
			return t1 >= distance;
		}

		public override bool Equals(object o) => o is Bounds b && c.Equals(b.c) && e.Equals(b.e);
		public override int GetHashCode() => HashCode.Combine(c, e);
		public override string ToString() => MathUtil.F("Center: {0}, Extents: {1}", c, e);
	}

	public struct Ray
	{
		Vector3 o, d;

		public Ray(Vector3 origin, Vector3 direction)
		{
			o = origin;
			d = direction.normalized;
		}

		public Vector3 origin { get => o; set => o = value; }
		public Vector3 direction { get => d; set => d = value.normalized; }
		public Vector3 GetPoint(float distance) => o + d * distance;
		public override string ToString() => MathUtil.F("Origin: {0}, Dir: {1}", o, d);
	}

	public struct Plane
	{
		public Vector3 normal;
		public float distance;

		public Plane(Vector3 inNormal, Vector3 inPoint)
		{
			normal = inNormal.normalized;
			distance = -Vector3.Dot(normal, inPoint);
		}

		public bool Raycast(Ray ray, out float enter)
		{
			float v = Vector3.Dot(ray.direction, normal), n = -Vector3.Dot(ray.origin, normal) - distance;
			if (Mathf.Approximately(v, 0f))
			{
				enter = 0f;
				return false;
			}
			enter = n / v;
			return enter > 0f;
		}

		public override string ToString() => MathUtil.F("(normal:({0:F1}, {1:F1}, {2:F1}), distance:{3:F1})", normal.x, normal.y, normal.z, distance);
	}

	public struct RaycastHit
	{
		Transform t;
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
		public Transform transform { get => t ?? collider?.transform; set => t = value; }
	}

	public static class Random
	{
		/// <summary>
		/// The generator is seeded with a fixed 0, so each run draws the same sequence of values.
		/// Unity seeds its generator itself at startup, so its values differ from run to run.
		/// </summary>
		static System.Random rng = new System.Random(0);

		public static float value => (float)(rng.Next(0x1000001) / 16777216.0);
		public static float Range(float min, float max) => min + (max - min) * value;
		public static int Range(int min, int max) => max > min ? rng.Next(min, max) : max < min ? rng.Next(max + 1, min + 1) : min;

		public static Vector3 insideUnitSphere
		{
			get
			{
				Vector3 v;
				do
					v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
				while (v.sqrMagnitude > 1f);
				return v;
			}
		}

		public static Vector2 insideUnitCircle
		{
			get
			{
				Vector2 v;
				do
					v = new Vector2(Range(-1f, 1f), Range(-1f, 1f));
				while (v.sqrMagnitude > 1f);
				return v;
			}
		}

		public static Vector3 onUnitSphere
		{
			get
			{
				Vector3 v;
				do
					v = insideUnitSphere;
				while (v.sqrMagnitude < 1E-04f);
				return v.normalized;
			}
		}

		public static Quaternion rotation => Quaternion.LookRotation(onUnitSphere, onUnitSphere);
	}

	[Serializable]
	public struct Keyframe
	{
		public float time, value, inTangent, outTangent;
		public int tangentMode;

		public Keyframe(float time, float value) : this(time, value, 0f, 0f)
		{
		}

		public Keyframe(float time, float value, float inTangent, float outTangent)
		{
			this.time = time;
			this.value = value;
			this.inTangent = inTangent;
			this.outTangent = outTangent;
			tangentMode = 0;
		}
	}

	[Serializable]
	public class AnimationCurve
	{
		List<Keyframe> k = new List<Keyframe>();
		public WrapMode preWrapMode { get; set; } = WrapMode.ClampForever;
		public WrapMode postWrapMode { get; set; } = WrapMode.ClampForever;

		public AnimationCurve() {}

		public AnimationCurve(params Keyframe[] keys)
		{
			this.keys = keys;
		}

		public Keyframe[] keys
		{
			get => k.ToArray();
			set
			{
				k = new List<Keyframe>(value ?? new Keyframe[0]);
				k.Sort((p, q) => p.time.CompareTo(q.time));
			}
		}

		public float Evaluate(float time)
		{
			int n = k.Count;
			if (n == 0)
				return 0f;
			float t0 = k[0].time, len = k[n - 1].time - t0;
			if (n == 1)
				return k[0].value;
			if (time < t0 || time > t0 + len)
			{
				WrapMode m = time < t0 ? preWrapMode : postWrapMode;
				if (m == WrapMode.Loop && len > 0f)
					time = t0 + Mathf.Repeat(time - t0, len);
				else if (m == WrapMode.PingPong && len > 0f)
					time = t0 + Mathf.PingPong(time - t0, len);
				else
					return time < t0 ? k[0].value : k[n - 1].value;
			}
			int i = 1;
			while (i < n - 1 && k[i].time < time)
				i++;
			Keyframe a = k[i - 1], b = k[i];
			float dt = b.time - a.time;
			if (dt <= 0f)
				return b.value;
			if (float.IsInfinity(a.outTangent) || float.IsInfinity(b.inTangent))
				return a.value;
			float s = (time - a.time) / dt, s2 = s * s, s3 = s2 * s;
			return (2f * s3 - 3f * s2 + 1f) * a.value + (s3 - 2f * s2 + s) * a.outTangent * dt + (3f * s2 - 2f * s3) * b.value + (s3 - s2) * b.inTangent * dt;
		}

		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			float t = (valueEnd - valueStart) / (timeEnd - timeStart);
			return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, t), new Keyframe(timeEnd, valueEnd, t, 0f));
		}

		public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd) => new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd));
	}

	[Serializable]
	public struct LayerMask
	{
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null };
		int m;
		public static implicit operator int(LayerMask l) => l.m;
		public static implicit operator LayerMask(int i) => new LayerMask { m = i };

		/// <summary>
		/// A name that is not yet a layer is written into the first empty slot from index 8, and
		/// that index is returned, so an unknown name becomes a new layer. This stub returns -1
		/// only when slots 8 to 31 are all taken. Unity instead returns -1 for any name not defined
		/// in the project's layer settings.
		/// </summary>
		public static int NameToLayer(string name)
		{
			if (string.IsNullOrEmpty(name))
				return -1;
			int i = Array.IndexOf(names, name);
			if (i >= 0)
				return i;
			i = Array.IndexOf(names, null, 8);
			if (i >= 0)
				names[i] = name;
			return i;
		}

		public static string LayerToName(int layer) => layer >= 0 && layer < 32 ? names[layer] ?? "" : "";
	}

	public static class GeometryUtility
	{
		public static Plane[] CalculateFrustumPlanes(Camera camera)
		{
			Transform t = camera.transform;
			Vector3 p = t.position, f = t.rotation * Vector3.forward, u = t.rotation * Vector3.up, r = t.rotation * Vector3.right;
			float v = camera.fieldOfView * 0.5f * Mathf.Deg2Rad, h = MathF.Atan(MathF.Tan(v) * camera.aspect);
			return new Plane[]
			{
				new Plane(r * MathF.Cos(h) + f * MathF.Sin(h), p),
				new Plane(-r * MathF.Cos(h) + f * MathF.Sin(h), p),
				new Plane(u * MathF.Cos(v) + f * MathF.Sin(v), p),
				new Plane(-u * MathF.Cos(v) + f * MathF.Sin(v), p),
				new Plane(f, p + f * camera.nearClipPlane),
				new Plane(-f, p + f * camera.farClipPlane),
			};
		}
	}

	public enum Space { World = 0, Self = 1 }

	public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
		Quote = 39, Comma = 44, Minus = 45, Period = 46, Slash = 47,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		Semicolon = 59, Equals = 61, LeftBracket = 91, Backslash = 92, RightBracket = 93, BackQuote = 96,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127,
		Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
		KeypadPeriod, KeypadDivide, KeypadMultiply, KeypadMinus, KeypadPlus, KeypadEnter, KeypadEquals,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
		F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
		Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6,
	}
}
