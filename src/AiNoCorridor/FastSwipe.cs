using System;

using UnityEngine;

namespace AiNoCorridor
{
	/// <summary>
	/// Turns one finger's drag into a single four-way swipe event once it passes
	/// kMinLengthForSwipe.
	/// </summary>
	public class FastSwipe : MonoBehaviour
	{	
		public float kMinLengthForSwipe;

		Vector2 startPos;
		int swipingFingerIndex;

		void Start()
		{
			Reset();
		}

		void Reset()
		{
			// only ever one finger can be used to start at most one swipe at any given time
			swipingFingerIndex = -1;
		}

		void Update()
		{

		}

		void CheckForCompleteSwipe(Vector2 fingerPosition)
		{
			// position difference between swipe start and swipe end in pixels
			Vector2 diff = fingerPosition - startPos;
            // Normalises to a 768-pixel-high screen, so at 1536 px tall a 200-pixel drag counts as
            // 100.
            float scale = 768f / Screen.height;
            float distance = diff.magnitude * scale;

			// check if distance travelled is large enough to be considered a swipe
			if (distance >= kMinLengthForSwipe)
			{
				RegisterSwipe(diff);

				// Prevent more swipes for the same finger until the user has released it from the screen again
				swipingFingerIndex = -1;
			}
		}

		void RegisterSwipe(Vector2 diff)
		{
			// RIGHT or LEFT swipe?
			if (Mathf.Abs(diff.x) > Mathf.Abs(diff.y))
			{
				if (diff.x > 0)
				{
					Messenger.Broadcast(AiNoCorridorEvents.SWIPE_RIGHT);
				}
				else
				{
					Messenger.Broadcast(AiNoCorridorEvents.SWIPE_LEFT);
				}
			}
			// UP or DOWN swipe?
			else
			{
				if (diff.y > 0)
				{
					Messenger.Broadcast(AiNoCorridorEvents.SWIPE_UP);
				}
				else
				{
					Messenger.Broadcast(AiNoCorridorEvents.SWIPE_DOWN);
				}
			}
		}
		
		/// <summary>
		/// A new touch replaces whichever finger was being tracked.
		/// </summary>
		void OnFingerDown(FingerDownEvent e)
		{			
			swipingFingerIndex = e.Finger.Index;
			startPos = e.Position;
		}
		
		void OnFingerMove(FingerMotionEvent e)
		{
			if (swipingFingerIndex == e.Finger.Index)
			{
				CheckForCompleteSwipe(e.Position);
			}
		}
		
		void OnFingerStationary(FingerMotionEvent e)
		{
			if (swipingFingerIndex == e.Finger.Index)
			{
				CheckForCompleteSwipe(e.Position);
			}
		}
		
		void OnFingerUp(FingerUpEvent e)
		{
			if (swipingFingerIndex == e.Finger.Index)
			{
				CheckForCompleteSwipe(e.Position);
			}
		}
	}
}
