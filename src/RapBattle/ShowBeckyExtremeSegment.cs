/*
 * Sets its start and end events and, after the base StartSequence, switches to the extreme camera
 * shot.
 */
using UnityEngine;

namespace RapBattle {
	public class ShowBeckyExtremeSegment : AbstractRapBattleSegment
	{
		
		// Use this for initialization
		void Awake () {
			eventStart = Events.RAP_START_SHOW_BECKY_EXTREME;
			eventEnd = Events.RAP_END_SHOW_BECKY_EXTREME;
		}
		
		public override void StartSequence()
		{
			base.StartSequence();
			camController.ShowCameraType(eRapBattleCameras.BECKY_EXTREME);
		}
	}

}
