/*
 * Shows the computer's hearts. On each RAP_BATTLE_SHOWN that the computer did not win, it lowers
 * its own count and RapBattleData.computerHealth, which ShowBeckyWideSegment checks for game over.
 * It then redraws the icons.
 */
using UnityEngine;

namespace RapBattle {
	public class ComputerHealthUI : AbstractHealthUI {

		// Use this for initialization
		void Start () {
			Messenger<eWinnerType>.AddListener(Events.RAP_BATTLE_SHOWN, HandleHealthDeplete);
		}
		
		void OnDestroy()
		{
			RemoveListeners();
		}
		
		private void RemoveListeners()
		{
			Messenger<eWinnerType>.RemoveListener(Events.RAP_BATTLE_SHOWN, HandleHealthDeplete);
		}
		
		private void HandleHealthDeplete(eWinnerType winner)
		{
			if(winner == eWinnerType.COMPUTER) return;
			currentHealth--;
			RapBattleData.computerHealth--;
			// Example: health drops from 3 to 2, so icons 0 and 1 stay full and icon 2 turns
			// empty; needs at least three icons.
			for(int n =0; n < 3; n++)
			{
				if(n < currentHealth){
					healthIcons[n].SetSprite("heart_full");
				}else{
					healthIcons[n].SetSprite("heart_empty");
				}
			}
		}
	}
}
