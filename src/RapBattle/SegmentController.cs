/*
 * Plays camera and animation segments in answer to their start events. Start finds six segment
 * components on this GameObject and subscribes to their start events. Each handler hooks the
 * segment's OnEndSequence and calls StartSequence. When a segment finishes, HandleEndSequence
 * broadcasts that segment's eventEnd. GetComponent searches only this GameObject, so a segment
 * placed elsewhere leaves its field null.
 */
using UnityEngine;


/**
 * Controls the segments for the "Wicked Will" Boss Battle
*/

namespace RapBattle {
	public class SegmentController : MonoBehaviour
	{
		/// <summary>
		/// Held as the base type so each segment is driven the same way, through StartSequence and
		/// OnEndSequence.
		/// </summary>
		private AbstractRapBattleSegment roundStart;
		private AbstractRapBattleSegment showWinner;
		private AbstractRapBattleSegment showBattle;
		private AbstractRapBattleSegment showAudience;
		private AbstractRapBattleSegment showBeckyExtreme;
		private AbstractRapBattleSegment showBeckyWide;
		
		// Use this for initialization
		void Start ()
		{
			FindSegments();
			RegisterListeners();
		}
		
		private void FindSegments()
		{
			roundStart = gameObject.GetComponent<RoundStartSegment>();
			showWinner = gameObject.GetComponent<ShowWinnerStartSegment>();
			showBattle = gameObject.GetComponent<ShowBattleSegment>();
			showAudience = gameObject.GetComponent<ShowAudienceSegment>();
			showBeckyExtreme = gameObject.GetComponent<ShowBeckyExtremeSegment>();
			showBeckyWide = gameObject.GetComponent<ShowBeckyWideSegment>();
		}
		
		private void RegisterListeners()
		{
			// Subscribed in Start, so a start event broadcast before then reaches no segment.
			Messenger.AddListener(Events.RAP_START_ROUND_START, HandleRoundStart);
			Messenger.AddListener(Events.RAP_START_SHOW_WINNER, HandleShowWinner);
			Messenger.AddListener(Events.RAP_START_SHOW_BATTLE, HandleShowBattle);
			Messenger.AddListener(Events.RAP_START_SHOW_AUDIENCE_WIDE, HandleShowAudience);
			Messenger.AddListener(Events.RAP_START_SHOW_BECKY_EXTREME, HandleShowBeckyExtreme);
			Messenger.AddListener(Events.RAP_START_SHOW_BECKY_MEDIUM, HandleShowBeckyMedium);
			Messenger.AddListener(Events.RAP_END_GAME, HandleRapEnd);
		}
		
		void OnDestroy()
		{
			RemoveListeners();
		}
		
		private void RemoveListeners()
		{
			Messenger.RemoveListener(Events.RAP_START_ROUND_START, HandleRoundStart);
			Messenger.RemoveListener(Events.RAP_START_SHOW_WINNER, HandleShowWinner);
			Messenger.RemoveListener(Events.RAP_START_SHOW_BATTLE, HandleShowBattle);
			Messenger.RemoveListener(Events.RAP_START_SHOW_AUDIENCE_WIDE, HandleShowAudience);
			Messenger.RemoveListener(Events.RAP_START_SHOW_BECKY_EXTREME, HandleShowBeckyExtreme);
			Messenger.RemoveListener(Events.RAP_START_SHOW_BECKY_MEDIUM, HandleShowBeckyMedium);
			Messenger.RemoveListener(Events.RAP_END_GAME, HandleRapEnd);
		}
	 
		 
		private void HandleRoundStart()
		{
			Debug.Log ("SegmentController::HandleRoundStart");
			// Removed before it is added, so a segment played again still broadcasts its end event once.
			roundStart.OnEndSequence -= HandleEndSequence;
			roundStart.OnEndSequence += HandleEndSequence;
			roundStart.StartSequence();
		}
		
		/// <summary>
		/// Same hook-then-start pattern as HandleRoundStart.
		/// </summary>
		private void HandleShowWinner()
		{
			Debug.Log ("SegmentController::HandleShowWinner");
			showWinner.OnEndSequence -= HandleEndSequence;
			showWinner.OnEndSequence += HandleEndSequence;
			showWinner.StartSequence();
		}
		
		private void HandleShowBattle()
		{
			Debug.Log ("SegmentController::HandleShowBattle");
			showBattle.OnEndSequence -= HandleEndSequence;
			showBattle.OnEndSequence += HandleEndSequence;
			showBattle.StartSequence();
		}
		
		private void HandleShowAudience()
		{
			Debug.Log ("SegmentController::HandleShowAudience");
			showAudience.OnEndSequence -= HandleEndSequence;
			showAudience.OnEndSequence += HandleEndSequence;
			showAudience.StartSequence();
		}
		
		private void HandleShowBeckyExtreme()
		{
			Debug.Log ("SegmentController::HandleShowBeckyExtreme");
			showBeckyExtreme.OnEndSequence -= HandleEndSequence;
			showBeckyExtreme.OnEndSequence += HandleEndSequence;
			showBeckyExtreme.StartSequence();
		}
		
		private void HandleShowBeckyMedium()
		{
			Debug.Log ("SegmentController::HandleShowBeckyMedium");
			showBeckyWide.OnEndSequence -= HandleEndSequence;
			showBeckyWide.OnEndSequence += HandleEndSequence;
			showBeckyWide.StartSequence();
		}
		
		private void HandleRapEnd()
		{
		}
		
		/// <summary>
		/// The segment passes itself, so one handler serves all six. eventEnd is read when the
		/// segment ends, not when it started.
		/// </summary>
		private void HandleEndSequence(AbstractRapBattleSegment currentSegment)
		{
			Messenger.Broadcast(currentSegment.eventEnd);
		}
	}
}
