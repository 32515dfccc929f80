/*
 * Shows the player's hearts. On each RAP_BATTLE_SHOWN that the human did not win, it lowers its
 * own count and RapBattleData.humanHealth, which ShowBeckyWideSegment checks for game over. It
 * then redraws the icons.
 */
using UnityEngine;

namespace RapBattle {
	public class HumanHealthUI : AbstractHealthUI {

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
			if(winner == eWinnerType.HUMAN) return;
			currentHealth--;
			RapBattleData.humanHealth--;
			// Example: health drops from 2 to 1, so icon 0 stays full and icons 1 and 2 turn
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
