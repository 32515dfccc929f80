// Stand-in for iTween's camera fade: a full-screen fade layer whose alpha goes to the asked amount over the asked time (drawn by nobody).
using UnityEngine;

public class iTween : MonoBehaviour
{
	static GameObject fade;
	public static float fadeAmount;
	float from, to, duration, elapsed;

	public static GameObject CameraFadeAdd(Texture2D texture, int depth)
	{
		if (fade == null)
		{
			fade = new GameObject("iTween Camera Fade");
			fade.AddComponent<GUITexture>().texture = texture;
			fade.AddComponent<iTween>();
		}
		return fade;
	}

	public static void CameraFadeSwap(Texture2D texture)
	{
		if (fade != null) fade.GetComponent<GUITexture>().texture = texture;
	}

	public static void CameraFadeTo(float amount, float time)
	{
		if (fade == null) return;
		Engine.Print("fade to " + amount + " over " + time + " s");
		iTween t = fade.GetComponent<iTween>();
		t.from = fadeAmount; t.to = amount; t.duration = time; t.elapsed = 0;
	}

	void Update()
	{
		if (elapsed >= duration) return;
		elapsed += Time.deltaTime;
		fadeAmount = Mathf.Lerp(from, to, duration <= 0 ? 1 : elapsed / duration);
	}
}
