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
			// Listens until the next RAP_START, or until this object is destroyed.
			Messenger.AddListener(Events.RAP_START, HandleRapStart);
			camController.ShowCameraType(eRapBattleCameras.WIDE_SHOT);
		}
		
		void OnDestroy()
		{
			Messenger.RemoveListener(Events.RAP_START, HandleRapStart);
		}
		
		private void HandleRapStart()
		{
			Messenger.RemoveListener(Events.RAP_START, HandleRapStart);
			EndSequence();
		}
	}
}
