/*
 * Switches to the medium camera. After two seconds it ends the game if either health is zero, or
 * otherwise ends the segment normally.
 */
using UnityEngine;

namespace RapBattle {
	public class ShowBeckyWideSegment : AbstractRapBattleSegment
	{
		
		// Use this for initialization
		void Awake () {
			eventStart = Events.RAP_START_SHOW_BECKY_MEDIUM;
			eventEnd = Events.RAP_END_SHOW_BECKY_MEDIUM;
		}
		
		public override void StartSequence()
		{
			if(RapBattleData.computerHealth == 0 || RapBattleData.humanHealth == 0)
			{
				eventEnd = Events.RAP_END_GAME;
				Invoke("EndGame", 2);
			}
			else
			{
				// Reset on each call, because an earlier call may have set it to RAP_END_GAME.
				eventEnd = Events.RAP_END_SHOW_BECKY_MEDIUM;
				Invoke("EndSequence", 2);
			}
			
			camController.ShowCameraType(eRapBattleCameras.BECKY_MEDIUM);
		}
		
		private void EndGame()
		{
			RapBattleData.gameOver = true;
			Messenger.Broadcast(Events.RAP_END_GAME);
		}
	}

}
