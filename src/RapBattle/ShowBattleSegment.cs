/*
 * Sets the winner's animator to rap-wait and the other to idle, then waits two seconds. It
 * broadcasts RAP_BATTLE_SHOWN with the winner so the health displays update, and ends the segment
 * two seconds later.
 */
using UnityEngine;
using System.Collections;

namespace RapBattle {
	
	public class ShowBattleSegment : AbstractRapBattleSegment
	{
		
		// Use this for initialization
		void Awake () {
			eventStart = Events.RAP_START_SHOW_BATTLE;
			eventEnd = Events.RAP_END_SHOW_BATTLE;
		}
		
		public override void StartSequence()
		{
			if(RapBattleData.GetWinnerType() == eWinnerType.HUMAN)
			{
				RapBattleManager.Instance.mitchellAnimator.SetTrigger("TriggerRapWait");
				RapBattleManager.Instance.willAnimator.SetTrigger("TriggerIdle");
			}
			else
			{
				RapBattleManager.Instance.mitchellAnimator.SetTrigger("TriggerIdle");
				RapBattleManager.Instance.willAnimator.SetTrigger("TriggerRapWait");
			}
			StartCoroutine(ShowBattle());
		}
		
		private IEnumerator ShowBattle()
		{
			yield return new WaitForSeconds(2);
			Messenger<eWinnerType>.Broadcast(Events.RAP_BATTLE_SHOWN, RapBattleData.GetWinnerType());
			// Invoke finds EndSequence by name on this component.
			Invoke("EndSequence", 2);
		}
	}
}
