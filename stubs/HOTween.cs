// Stand-in for HOTween (Holoville.HOTween): a small real tween engine driven by the engine stand-in's frames.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;

namespace Holoville.HOTween
{
	/// <summary>
	/// HOTween's EaseType has many more members, such as EaseInQuad and EaseInOutElastic; only
	/// these six exist in this stub.
	/// </summary>
	public enum EaseType { Linear, EaseOutQuad, EaseInOutSine, EaseInCirc, EaseOutQuart, EaseOutBounce }
	/// <summary>
	/// HOTween also has LoopType.YoyoInverse and LoopType.Incremental, which this stub lacks.
	/// </summary>
	public enum LoopType { Restart, Yoyo }
	/// <summary>
	/// HOTween can also update on LateUpdate and FixedUpdate; this stub has no such members, and
	/// every tween here steps in the driver's Update with scaled or unscaled time.
	/// </summary>
	public enum UpdateType { Update, TimeScaleIndependentUpdate }

	/// <summary>
	/// HOTween's IHOTweenComponent declares members such as Play, Pause and Kill; this one is
	/// empty, so callers here must cast to ABSTweenComponent to reach them, as Sequence.Append
	/// does.
	/// </summary>
	public interface IHOTweenComponent
	{
	}

	public class TweenEvent
	{
		public IHOTweenComponent tween { get; private set; }
		public object[] parms { get; private set; }

		internal TweenEvent(IHOTweenComponent t, object[] p)
		{
			tween = t;
			parms = p;
		}
	}

	public static class HOTween
	{
		static readonly List<ABSTweenComponent> tweens = new List<ABSTweenComponent>();
		static Driver driver;

		sealed class Driver : MonoBehaviour
		{
			void Update()
			{
				Step(Time.deltaTime, Time.unscaledDeltaTime);
			}
		}

		public static Tweener To(object target, float duration, string property, object endValue)
		{
			return To(target, duration, new TweenParms().Prop(property, endValue));
		}

		public static Tweener To(object target, float duration, TweenParms parms)
		{
			Tweener t = new Tweener(target, duration, parms);
			Add(t);
			return t;
		}

		public static int Kill(object target)
		{
			int n = 0;
			foreach (ABSTweenComponent c in tweens.ToArray()) n += c.KillTarget(target);
			return n;
		}

		internal static void Add(ABSTweenComponent c)
		{
			if (driver == null)
			{
				tweens.Clear();
				GameObject go = new GameObject("HOTween");
				go.hideFlags = HideFlags.HideInHierarchy;
				driver = go.AddComponent<Driver>();
				UnityEngine.Object.DontDestroyOnLoad(go);
			}
			tweens.Add(c);
		}

		internal static void Remove(ABSTweenComponent c)
		{
			tweens.Remove(c);
		}

		static void Step(float dt, float unscaledDt)
		{
			foreach (ABSTweenComponent c in tweens.ToArray())
			{
				if (c.killed || c.paused) continue;
				if (c.Seek(c.elapsed + (c.updateType == UpdateType.TimeScaleIndependentUpdate ? unscaledDt : dt))) c.killed = true;
			}
			tweens.RemoveAll(c => c.killed);
		}

		internal static bool Dead(object target)
		{
			UnityEngine.Object o = target as UnityEngine.Object;
			return target == null || (!ReferenceEquals(o, null) && o == null);
		}
	}

	/// <summary>
	/// HOTween's TweenParms has many more setters, such as Id, AutoKill, OnStart and OnUpdate; this
	/// stub has only these.
	/// </summary>
	public class TweenParms : ABSTweenComponentParms<TweenParms>
	{
		internal readonly List<object[]> props = new List<object[]>();
		internal EaseType ease = EaseType.EaseOutQuad;
		internal AnimationCurve curve;
		internal int loops = 1;
		internal LoopType loopType;
		internal float delay;

		public TweenParms Prop(string name, object endValue)
		{
			return Prop(name, endValue, false);
		}

		public TweenParms Prop(string name, object endValue, bool isRelative)
		{
			props.Add(new object[] { name, endValue, isRelative });
			return this;
		}

		public TweenParms Ease(EaseType easeType)
		{
			ease = easeType;
			curve = null;
			return this;
		}

		public TweenParms Ease(AnimationCurve animationCurve)
		{
			curve = animationCurve;
			return this;
		}

		public TweenParms Loops(int count)
		{
			loops = count;
			return this;
		}

		public TweenParms Loops(int count, LoopType type)
		{
			loopType = type;
			return Loops(count);
		}

		public TweenParms Delay(float seconds)
		{
			delay = seconds;
			return this;
		}

		public TweenParms UpdateType(UpdateType type)
		{
			update = type;
			return this;
		}
	}

	public class SequenceParms : ABSTweenComponentParms<SequenceParms>
	{
	}

	public class Tweener : ABSTweenComponent
	{
		sealed class PropTween
		{
			public Func<object> get;
			public Action<object> set;
			public Type type;
			public object end;
			public bool relative, started;
			public float[] from, to;
			public bool[] mask;
		}

		internal readonly object target;
		readonly float duration;
		readonly TweenParms p;
		readonly List<PropTween> props = new List<PropTween>();
		bool started;

		internal Tweener(object target, float duration, TweenParms parms)
		{
			this.target = target;
			this.duration = duration;
			p = parms ?? new TweenParms();
			Init(p);
			foreach (object[] d in p.props)
			{
				PropTween pt = Bind(target, (string)d[0]);
				if (pt == null)
				{
					Debug.LogWarning("HOTween: " + (target == null ? "null" : target.GetType().Name) + " has no field or property \"" + d[0] + "\"");
					continue;
				}
				pt.end = d[1];
				pt.relative = (bool)d[2];
				props.Add(pt);
			}
		}

		internal override float Duration
		{
			get { return p.loops < 0 ? float.PositiveInfinity : p.delay + duration * Math.Max(1, p.loops); }
		}

		internal override int KillTarget(object t)
		{
			if (killed || !ReferenceEquals(t, target)) return 0;
			Kill();
			return 1;
		}

		internal override bool Seek(float t)
		{
			if (HOTween.Dead(target))
			{
				killed = true;
				return true;
			}
			elapsed = t;
			if (t < p.delay) return false;
			if (!started)
			{
				started = true;
				foreach (PropTween pt in props) Startup(pt);
			}
			float time = t - p.delay, full = Duration - p.delay;
			bool done = time >= full;
			float frac = 1;
			if (duration > 0)
			{
				int n = (int)(time / duration);
				frac = time / duration - n;
				if (done)
				{
					n = Math.Max(1, p.loops) - 1;
					frac = 1;
				}
				if (p.loopType == LoopType.Yoyo && n % 2 == 1) frac = 1 - frac;
			}
			else if (p.loopType == LoopType.Yoyo && p.loops % 2 == 0) frac = 0;
			float e = p.curve != null ? p.curve.Evaluate(frac) : Eases.Get(p.ease, frac);
			foreach (PropTween pt in props) Apply(pt, e);
			if (done) Complete();
			return done;
		}

		static PropTween Bind(object target, string name)
		{
			const BindingFlags f = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type t = target == null ? null : target.GetType(); t != null; t = t.BaseType)
			{
				PropertyInfo pi = t.GetProperty(name, f);
				if (pi != null && pi.CanRead && pi.CanWrite && pi.GetIndexParameters().Length == 0)
				{
					return new PropTween { type = pi.PropertyType, get = () => pi.GetValue(target, null), set = v => pi.SetValue(target, v, null) };
				}
				FieldInfo fi = t.GetField(name, f);
				if (fi != null)
				{
					return new PropTween { type = fi.FieldType, get = () => fi.GetValue(target), set = v => fi.SetValue(target, v) };
				}
			}
			return null;
		}

		static void Startup(PropTween pt)
		{
			pt.from = ToArray(pt.get());
			PlugVector3Z z = pt.end as PlugVector3Z;
			if (z != null)
			{
				pt.to = new float[] { 0, 0, z.endValue };
				pt.mask = new bool[] { false, false, true };
			}
			else pt.to = ToArray(pt.end);
			if (pt.from == null || pt.to == null || pt.to.Length != pt.from.Length)
			{
				Debug.LogWarning("HOTween: can't tween a " + pt.type.Name + " to " + (pt.end == null ? "null" : pt.end.GetType().Name));
				return;
			}
			if (pt.relative) for (int i = 0; i < pt.to.Length; i++) pt.to[i] += pt.from[i];
			pt.started = true;
		}

		static void Apply(PropTween pt, float e)
		{
			if (!pt.started) return;
			float[] v = pt.mask != null ? ToArray(pt.get()) : new float[pt.from.Length];
			for (int i = 0; i < v.Length; i++)
			{
				if (pt.mask == null || pt.mask[i]) v[i] = pt.from[i] + (pt.to[i] - pt.from[i]) * e;
			}
			pt.set(FromArray(pt.type, v));
		}

		static float[] ToArray(object v)
		{
			if (v is float) return new float[] { (float)v };
			if (v is int) return new float[] { (int)v };
			if (v is double) return new float[] { (float)(double)v };
			if (v is Vector2) { Vector2 a = (Vector2)v; return new float[] { a.x, a.y }; }
			if (v is Vector3) { Vector3 a = (Vector3)v; return new float[] { a.x, a.y, a.z }; }
			if (v is Vector4) { Vector4 a = (Vector4)v; return new float[] { a.x, a.y, a.z, a.w }; }
			if (v is Color) { Color a = (Color)v; return new float[] { a.r, a.g, a.b, a.a }; }
			if (v is Quaternion) return ToArray(((Quaternion)v).eulerAngles);
			return null;
		}

		static object FromArray(Type t, float[] a)
		{
			if (t == typeof(float)) return a[0];
			if (t == typeof(int)) return (int)Math.Round(a[0]);
			if (t == typeof(double)) return (double)a[0];
			if (t == typeof(Vector2)) return new Vector2(a[0], a[1]);
			if (t == typeof(Vector3)) return new Vector3(a[0], a[1], a[2]);
			if (t == typeof(Vector4)) return new Vector4(a[0], a[1], a[2], a[3]);
			if (t == typeof(Color)) return new Color(a[0], a[1], a[2], a[3]);
			return Quaternion.Euler(a[0], a[1], a[2]);
		}
	}

	public class Sequence : ABSTweenComponent
	{
		readonly List<KeyValuePair<float, ABSTweenComponent>> items = new List<KeyValuePair<float, ABSTweenComponent>>();
		float total;

		public Sequence() : this(null)
		{
		}

		public Sequence(SequenceParms parms)
		{
			Init(parms ?? new SequenceParms());
			paused = true;
			HOTween.Add(this);
		}

		internal override float Duration
		{
			get { return total; }
		}

		public float Append(IHOTweenComponent twMember)
		{
			ABSTweenComponent c = (ABSTweenComponent)twMember;
			HOTween.Remove(c);
			items.Add(new KeyValuePair<float, ABSTweenComponent>(total, c));
			total += c.Duration;
			return total;
		}

		public float AppendInterval(float duration)
		{
			total += duration;
			return total;
		}

		internal override int KillTarget(object t)
		{
			int n = 0;
			foreach (KeyValuePair<float, ABSTweenComponent> i in items) n += i.Value.KillTarget(t);
			return n;
		}

		internal override bool Seek(float t)
		{
			elapsed = t;
			foreach (KeyValuePair<float, ABSTweenComponent> i in items.ToArray())
			{
				if (t < i.Key) break;
				if (!i.Value.killed && !i.Value.isComplete && i.Value.Seek(t - i.Key)) i.Value.killed = true;
			}
			if (t < total) return false;
			Complete();
			return true;
		}
	}

	static class Eases
	{
		public static float Get(EaseType e, float t)
		{
			switch (e)
			{
				case EaseType.EaseOutQuad: return -t * (t - 2);
				case EaseType.EaseInOutSine: return -0.5f * ((float)Math.Cos(Math.PI * t) - 1);
				case EaseType.EaseInCirc: return -((float)Math.Sqrt(1 - t * t) - 1);
				case EaseType.EaseOutQuart: t -= 1; return 1 - t * t * t * t;
				case EaseType.EaseOutBounce:
					if (t < 1 / 2.75f) return 7.5625f * t * t;
					if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
					if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
					t -= 2.625f / 2.75f;
					return 7.5625f * t * t + 0.984375f;
				default: return t;
			}
		}
	}
}

namespace Holoville.HOTween.Core
{
	public class TweenDelegate
	{
		public delegate void TweenCallback();
		public delegate void TweenCallbackWParms(TweenEvent p_callbackData);
	}

	public abstract class ABSTweenComponentParms<T> where T : ABSTweenComponentParms<T>
	{
		internal TweenDelegate.TweenCallback onComplete;
		internal TweenDelegate.TweenCallbackWParms onCompleteWParms;
		internal object[] onCompleteParms;
		internal UpdateType update;

		public T OnComplete(TweenDelegate.TweenCallback function)
		{
			onComplete = function;
			onCompleteWParms = null;
			return (T)this;
		}

		public T OnComplete(TweenDelegate.TweenCallbackWParms function, params object[] funcParms)
		{
			onCompleteWParms = function;
			onCompleteParms = funcParms;
			onComplete = null;
			return (T)this;
		}
	}

	public abstract class ABSTweenComponent : IHOTweenComponent
	{
		internal bool killed, paused;
		internal float elapsed;
		internal UpdateType updateType;
		TweenDelegate.TweenCallback onComplete;
		TweenDelegate.TweenCallbackWParms onCompleteWParms;
		object[] onCompleteParms;

		public bool isComplete { get; private set; }

		internal void Init<T>(ABSTweenComponentParms<T> p) where T : ABSTweenComponentParms<T>
		{
			onComplete = p.onComplete;
			onCompleteWParms = p.onCompleteWParms;
			onCompleteParms = p.onCompleteParms;
			updateType = p.update;
		}

		internal abstract float Duration { get; }
		internal abstract bool Seek(float t);
		internal abstract int KillTarget(object target);

		public void Kill()
		{
			killed = true;
		}

		public void Play()
		{
			paused = false;
		}

		internal void Complete()
		{
			isComplete = true;
			try
			{
				if (onComplete != null) onComplete();
				if (onCompleteWParms != null) onCompleteWParms(new TweenEvent(this, onCompleteParms ?? new object[0]));
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
		}
	}
}

namespace Holoville.HOTween.Plugins
{
	public class PlugVector3Z
	{
		internal readonly float endValue;

		public PlugVector3Z(float p_endVal)
		{
			endValue = p_endVal;
		}
	}
}
