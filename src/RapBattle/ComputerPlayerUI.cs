/*
 * Drives the computer's option button from events. Round start begins its random cycling, and the
 * player's confirmed selection stops it, which also runs the tie check. Listeners are added in
 * Awake and removed on destroy.
 */
using UnityEngine;

namespace RapBattle
{
	public class ComputerPlayerUI : AbstractPlayerUI
	{
		[SerializeField] private ComputerOptionButton optionButton;
	
		void Awake()
		{
			AddListeners();
		}
		
		void Update()
		{
		}
		
		void OnDestroy()
		{
			RemoveListeners();
		}
		
		private void RemoveListeners()
		{
			Messenger.RemoveListener(Events.RAP_START_ROUND_START, HandleRapRoundStart);
			Messenger.RemoveListener(Events.RAP_PLAYER_SELECTED_OPTION, HandlePlayerSelectedOption);
		}
		
		private void AddListeners()
		{
			Messenger.AddListener(Events.RAP_START_ROUND_START, HandleRapRoundStart);
			Messenger.AddListener(Events.RAP_PLAYER_SELECTED_OPTION, HandlePlayerSelectedOption);
		}
		
		private void HandleRapRoundStart()
		{
			optionButton.StartCycle();
		}
		
		private void HandlePlayerSelectedOption()
		{
			optionButton.StopCycle();
		}
	}
}
