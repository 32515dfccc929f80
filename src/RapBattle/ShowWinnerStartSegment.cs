/*
 * Points the camera at the round winner, fires the show-winner trigger on both animators and ends
 * the segment after six seconds.
 */
using UnityEngine;

namespace RapBattle
{	
	public class ShowWinnerStartSegment : AbstractRapBattleSegment
	{	
		// Use this for initialization
		void Awake () {
			eventStart = Events.RAP_START_SHOW_WINNER;
			eventEnd = Events.RAP_END_SHOW_WINNER;
		}
		
		public override void StartSequence()
		{
			Debug.Log ("TriggerShowWinner");
			// Any winner type other than COMPUTER selects MITCHELL_MEDIUM.
			if(RapBattleData.GetWinnerType() == eWinnerType.COMPUTER)
			{
				camController.ShowCameraType(eRapBattleCameras.WILL_MEDIUM);
			}
			else
			{
				camController.ShowCameraType(eRapBattleCameras.MITCHELL_MEDIUM);
			}
			RapBattleManager.Instance.mitchellAnimator.SetTrigger("TriggerShowWinner");
			RapBattleManager.Instance.willAnimator.SetTrigger("TriggerShowWinner");
			Invoke("EndSequence", 6);
		}
	}
}
