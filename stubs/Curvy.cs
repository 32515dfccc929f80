// Stand-in for Curvy (CurvySpline, SplineWalker): a real spline through its control points and a walker that moves along it.
using System;
using System.Collections.Generic;
using UnityEngine;

public class CurvySpline : MonoBehaviour
{
	private const int Samples = 24;

	public bool Closed;
	public bool AutoRefresh = true;
	public float Tension;
	// Holds a CurvyInterpolation (declared in the game's src/CurvyEnums.cs, which this project cannot see): Linear 0, CatmulRom 1, TCB 2 (uses Tension), Bezier 3 (drawn as CatmulRom); null means CatmulRom.
	public Enum Interpolation;

	private readonly List<Vector3> points = new List<Vector3>();
	private float[] dist;
	private bool dirty = true;

	public bool IsInitialized { get; private set; }

	public static CurvySpline Create()
	{
		return new GameObject("Curvy Spline").AddComponent<CurvySpline>();
	}

	// Control points are in the spline's local space.
	public void Add(params Vector3[] controlPoints)
	{
		points.AddRange(controlPoints);
		dirty = true;
	}

	public void Destroy()
	{
		points.Clear();
		dirty = true;
		IsInitialized = false;
	}

	public void RefreshImmediately()
	{
		dirty = true;
		Build();
	}

	private void Update()
	{
		if (AutoRefresh && dirty)
		{
			Build();
		}
	}

	private int SegmentCount
	{
		get { return points.Count < 2 ? 0 : (Closed ? points.Count : points.Count - 1); }
	}

	public float Length
	{
		get
		{
			Build();
			return dist[dist.Length - 1];
		}
	}

	private void Build()
	{
		if (!dirty && dist != null)
		{
			return;
		}
		dirty = false;
		IsInitialized = true;
		int n = SegmentCount * Samples;
		dist = new float[n + 1];
		Vector3 prev = Local(0f);
		for (int i = 1; i <= n; i++)
		{
			Vector3 p = Local((float)i / n);
			dist[i] = dist[i - 1] + (p - prev).magnitude;
			prev = p;
		}
	}

	private float WrapTF(float tf)
	{
		return Closed ? Mathf.Repeat(tf, 1f) : Mathf.Clamp01(tf);
	}

	private Vector3 P(int i)
	{
		int c = points.Count;
		return points[Closed ? ((i % c) + c) % c : Mathf.Clamp(i, 0, c - 1)];
	}

	// Segment index and local t for a tf in 0..1; each segment takes an equal share of tf.
	private int Segment(float tf, out float t)
	{
		int segs = SegmentCount;
		float f = WrapTF(tf) * segs;
		int i = Mathf.Min((int)Mathf.Floor(f), segs - 1);
		t = f - i;
		return i;
	}

	private Vector3 Local(float tf)
	{
		return Eval(tf, false);
	}

	private Vector3 Eval(float tf, bool derivative)
	{
		if (points.Count == 0)
		{
			return Vector3.zero;
		}
		if (points.Count == 1)
		{
			return derivative ? Vector3.zero : points[0];
		}
		float t;
		int i = Segment(tf, out t);
		Vector3 p0 = P(i), p1 = P(i + 1);
		int mode = Interpolation == null ? 1 : Convert.ToInt32(Interpolation);
		if (mode == 0)
		{
			return derivative ? p1 - p0 : Vector3.Lerp(p0, p1, t);
		}
		float k = (mode == 2 ? 1f - Tension : 1f) * 0.5f;
		Vector3 m0 = (p1 - P(i - 1)) * k, m1 = (P(i + 2) - p0) * k;
		float t2 = t * t, t3 = t2 * t;
		if (derivative)
		{
			return p0 * (6 * t2 - 6 * t) + m0 * (3 * t2 - 4 * t + 1) + p1 * (6 * t - 6 * t2) + m1 * (3 * t2 - 2 * t);
		}
		return p0 * (2 * t3 - 3 * t2 + 1) + m0 * (t3 - 2 * t2 + t) + p1 * (3 * t2 - 2 * t3) + m1 * (t3 - t2);
	}

	public Vector3 Interpolate(float tf)
	{
		return transform.TransformPoint(Local(tf));
	}

	public Vector3 GetTangent(float tf)
	{
		return transform.TransformDirection(Eval(tf, true)).normalized;
	}

	public Quaternion GetOrientationFast(float tf)
	{
		Vector3 tan = GetTangent(tf);
		return tan == Vector3.zero ? Quaternion.identity : Quaternion.LookRotation(tan, Vector3.up);
	}

	public float TFToDistance(float tf)
	{
		Build();
		if (dist.Length < 2)
		{
			return 0f;
		}
		float f = WrapTF(tf) * (dist.Length - 1);
		int i = Mathf.Min((int)f, dist.Length - 2);
		return Mathf.Lerp(dist[i], dist[i + 1], f - i);
	}

	public float DistanceToTF(float distance)
	{
		Build();
		int n = dist.Length - 1;
		float len = dist[n];
		if (n < 1 || len <= 0f)
		{
			return 0f;
		}
		distance = Closed ? Mathf.Repeat(distance, len) : Mathf.Clamp(distance, 0f, len);
		int i = Array.BinarySearch(dist, distance);
		if (i >= 0)
		{
			return (float)i / n;
		}
		i = ~i - 1;
		if (i >= n)
		{
			return 1f;
		}
		float span = dist[i + 1] - dist[i];
		return (i + (span > 0f ? (distance - dist[i]) / span : 0f)) / n;
	}

	public Vector3 InterpolateByDistance(float distance)
	{
		return Interpolate(DistanceToTF(distance));
	}

	public Vector3 InterpolateByDistanceFast(float distance)
	{
		return Interpolate(DistanceToTF(distance));
	}
}

public class SplineWalker : MonoBehaviour
{
	public CurvySpline Spline;
	public float TF;
	// Units per second along the spline; a closed spline wraps, an open one stops at its ends.
	public float Speed;
	public bool SetOrientation = true;

	private void Update()
	{
		if (Spline == null)
		{
			return;
		}
		float len = Spline.Length;
		if (len > 0f && Speed != 0f)
		{
			TF = Spline.DistanceToTF(Spline.TFToDistance(TF) + Speed * Time.deltaTime);
		}
		transform.position = Spline.Interpolate(TF);
		if (SetOrientation)
		{
			transform.rotation = Spline.GetOrientationFast(TF);
		}
	}
}
