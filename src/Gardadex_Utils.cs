// Small maths, random and logging helpers shared by the mini-games.
using UnityEngine;

public static class Gardadex_Utils
{
	public static void Log(string message)
	{
		Debug.Log(message);
	}

	public static void Initialise()
	{
	}

	/// <summary>
	/// Unity's integer Range excludes the upper bound, so this gives 0 to n-1.
	/// </summary>
	public static int GetRand(int n)
	{
		return Random.Range(0, n);
	}

	public static float GetRandBetween(float a, float b)
	{
		// Unity's float Range includes both ends.
		return Random.Range(a, b);
	}

	/// <summary>
	/// Each call closes fraction k of the remaining gap, e.g. v 0, target 10, k 0.2 gives 2, then
	/// 3.6, then 4.88; for k between 0 and 1 it never lands exactly on target.
	/// </summary>
	public static void LagTo(ref float v, float target, float k)
	{
		v += (target - v) * k;
	}

	public static void LagTo(ref Vector3 v, Vector3 target, float k)
	{
		v += (target - v) * k;
	}

	public static void LagTo(ref Vector3 v, Vector3 target, Vector3 k)
	{
		LagTo(ref v.x, target.x, k.x);
		LagTo(ref v.y, target.y, k.y);
		LagTo(ref v.z, target.z, k.z);
	}

	// Steps v toward target without overshoot; true only on the call that arrives.
	public static bool Approach(ref float v, float target, float step)
	{
		if (v == target)
		{
			return false;
		}
		// Clamping to target means the last step can be short, e.g. v 9, target 10, step 2 gives
		// 10 and returns true; the next call hits the equality check and returns false.
		v = v < target ? System.Math.Min(v + step, target) : System.Math.Max(v - step, target);
		return v == target;
	}

	public static float GetRatio(float v, float min, float max)
	{
		// Values outside min..max clamp, e.g. v 15, min 10, max 20 gives 0.5, v 25 gives 1.
		return System.Math.Clamp((v - min) / (max - min), 0f, 1f);
	}

	public static Vector3 GetPositionBetween(float t, Vector3 a, Vector3 b)
	{
		return a + (b - a) * t;
	}

	// 0 at start, 1 at end, eased by a half cosine.
	public static float GetCosInterpolationHalf(float t, float start, float end)
	{
		float r = GetRatio(t, start, end);
		// r 0 gives 0, r 0.5 gives 0.5, r 1 gives 1, with zero slope at both ends, so motion
		// starts and stops gently.
		return 0.5f - 0.5f * (float)System.Math.Cos(r * System.Math.PI);
	}

	public static void SetLocalPositionY(GameObject obj, float y)
	{
		Vector3 p = obj.transform.localPosition;
		p.y = y;
		obj.transform.localPosition = p;
	}

	public static void AddToPositionY(GameObject obj, float dy)
	{
		// Works on the world position, unlike SetLocalPositionY, which edits the local one.
		Vector3 p = obj.transform.position;
		p.y += dy;
		obj.transform.position = p;
	}
}
