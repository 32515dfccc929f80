using UnityEngine;

namespace RapBattle {
	/// <summary>
	/// Wide audience shot that holds until the player presses start; ending is driven by RAP_START,
	/// not by a timer.
	/// </summary>
	public class ShowAudienceSegment : AbstractRapBattleSegment
	{
		// Use this for initialization
		void Awake () {
			eventStart = Events.RAP_START_SHOW_AUDIENCE_WIDE;
			eventEnd = Events.RAP_END_SHOW_AUDIENCE_WIDE;
		}
		
		public override void StartSequence()
		{
			// Listens from here on and never removes the listener, so each replay adds one more
			// call to EndSequence on the next RAP_START.
			Messenger.AddListener(Events.RAP_START, HandleRapStart);
			camController.ShowCameraType(eRapBattleCameras.WIDE_SHOT);
		}
		
		private void HandleRapStart()
		{
			EndSequence();
		}
	}
}
