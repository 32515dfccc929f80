// Stand-in for FingerGestures: detectors and recognizers that send their messages to their own object when the host makes the gesture.
using UnityEngine;

public static class FingerGestures
{
	public enum SwipeDirection { Right, Left, Up, Down }

	public class Finger
	{
		public int Index;
		public Vector2 Position;
	}

	// One finger: the host's pointer.
	static readonly Finger finger = new Finger();

	public static void SimulateFingerDown(Vector2 screenPos, GameObject selection)
	{
		finger.Position = screenPos;
		Send<FingerDownDetector>("OnFingerDown", new FingerDownEvent { Finger = finger, Position = screenPos, Selection = selection });
	}

	public static void SimulateFingerUp(Vector2 screenPos, GameObject selection)
	{
		finger.Position = screenPos;
		Send<FingerUpDetector>("OnFingerUp", new FingerUpEvent { Finger = finger, Position = screenPos, Selection = selection });
	}

	public static void SimulateSwipe(SwipeDirection dir, GameObject selection)
	{
		Vector2 d = dir == SwipeDirection.Right ? new Vector2(1, 0) : dir == SwipeDirection.Left ? new Vector2(-1, 0) : dir == SwipeDirection.Up ? new Vector2(0, 1) : new Vector2(0, -1);
		// Move is a fixed 200 units along the direction and Velocity a fixed 1000, where the
		// library measures both from the finger's real motion.
		Send<SwipeRecognizer>("OnSwipe", new SwipeGesture { Direction = dir, Move = d * 200f, Velocity = 1000f, Position = finger.Position, Selection = selection });
	}

	public static void SimulateTap(Vector2 screenPos, GameObject selection)
	{
		finger.Position = screenPos;
		Send<TapRecognizer>("OnTap", new TapGesture { Position = screenPos, Selection = selection, Taps = 1 });
	}

	public static void SimulateCustomGesture(string templateName)
	{
		PointCloudGestureTemplate t = new PointCloudGestureTemplate { name = templateName };
		Send<PointCloudRecognizer>("OnCustomGesture", new PointCloudGesture { RecognizedTemplate = t, MatchScore = 1f, Position = finger.Position });
	}

	static void Send<T>(string message, object e) where T : MonoBehaviour
	{
		foreach (T d in Object.FindObjectsOfType<T>())
			if (d != null && d.enabled && d.gameObject.activeInHierarchy) d.SendMessage(message, e, SendMessageOptions.DontRequireReceiver);
	}
}

public class FingerDownDetector : MonoBehaviour {}
public class FingerUpDetector : MonoBehaviour {}
public class SwipeRecognizer : MonoBehaviour {}
public class TapRecognizer : MonoBehaviour {}
public class PointCloudRecognizer : MonoBehaviour {}

public class FingerEvent
{
	public FingerGestures.Finger Finger;
	public Vector2 Position;
	public GameObject Selection;
}

public class FingerDownEvent : FingerEvent {}
public class FingerUpEvent : FingerEvent {}
public class FingerMotionEvent : FingerEvent {}

public class Gesture
{
	public Vector2 Position;
	public GameObject Selection;
}

public class SwipeGesture : Gesture
{
	public FingerGestures.SwipeDirection Direction;
	public Vector2 Move;
	public float Velocity;
}

public class TapGesture : Gesture
{
	public int Taps;
}

public class PointCloudGestureTemplate
{
	public string name;
}

public class PointCloudGesture : Gesture
{
	public PointCloudGestureTemplate RecognizedTemplate;
	public float MatchScore, MatchDistance;
}
