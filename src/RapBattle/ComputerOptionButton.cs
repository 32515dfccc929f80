/*
 * Shows the computer's pick for a round. It hides itself in Start and again at each round start,
 * and shows itself on the highlighted-selection event. While cycling is on, Update stores a new
 * random option each frame. Showing the button or stopping the cycle replaces a pick equal to the
 * player's. If the computer wins the compare, it pulses and then broadcasts the compare-end event.
 */
using UnityEngine;
using Holoville.HOTween;

namespace RapBattle {
	public class ComputerOptionButton : tk2dUIItem
	{
		[SerializeField] private tk2dTextMesh textMesh;
		private ePlayerOption buttonOption;
		private Vector3 startPos;
		[SerializeField] private Vector3 offScreenPos = Vector3.zero;
	
		
		/// <summary>
		/// Set by StartCycle and cleared by StopCycle.
		/// </summary>
		private bool doCycle;
		/// <summary>
		/// Lets RemoveListeners skip removal when AddListeners has not run.
		/// </summary>
		private bool isListenersAdded;
		
		public ePlayerOption GetButtonOption()
		{
			return buttonOption;
		}
		
		// Use this for initialization
		void Start ()
		{
			startPos = transform.localPosition;
			// The handlers are static Messenger delegates, so they still reach this inactive
			// object and can reactivate it later.
			HideButton();
			AddListeners();
		}
		
		void OnDestroy()
		{
			RemoveListeners();
		}
		
		private void RemoveListeners()
		{
			if(!isListenersAdded) return;
			Messenger.RemoveListener(Events.RAP_ROUND_START_HIGHLIGHTED_SELECTION, HandlePlayerHighlightedSelection);
			Messenger.RemoveListener(Events.RAP_START_ROUND_START, HandleRoundStart);
			Messenger.RemoveListener(Events.RAP_COMPARE_CHOICES, HandleCompareChoices);
			isListenersAdded = false;
		}
		
		private void AddListeners()
		{
			Messenger.AddListener(Events.RAP_ROUND_START_HIGHLIGHTED_SELECTION, HandlePlayerHighlightedSelection);
			Messenger.AddListener(Events.RAP_START_ROUND_START, HandleRoundStart);
			Messenger.AddListener(Events.RAP_COMPARE_CHOICES, HandleCompareChoices);
			isListenersAdded = true;
		}
		
		void Update()
		{
			// Update runs only while the object is active. Each frame overwrites the stored
			// computer option until StopCycle.
			if(doCycle)
			{
				SetComputerOption(ChooseRandomOption());
			}
		}
		
		private void HandleCompareChoices()
		{
			if(RapBattleData.GetWinnerType() == eWinnerType.COMPUTER)
			{
				// Scales to 1.5 and back: two yoyo loops of 0.4 seconds each. OnComplete fires
				// after the loops, so compare-end comes only from the winner's button.
				HOTween.To(transform, 0.4f, new TweenParms().Prop("localScale", new Vector3(1.5f, 1.5f, 1.5f)).OnComplete(HandleHighlightComplete).Loops(2, LoopType.Yoyo));
			}
		}
		
		private void HandleHighlightComplete()
		{
			Messenger.Broadcast(Events.RAP_COMPARE_CHOICES_END);
		}
		
		private void HandleRoundStart()
		{
			HideButton();
		}
		
		private void HandlePlayerHighlightedSelection()
		{
			ShowButton();
		}
	
		private void ShowButton()
		{
			gameObject.SetActive(true);
			// Draws a fresh random pick, which the tie check replaces if it matches the player's
			// stored option.
			SetComputerOption(ChooseRandomOption());
			
			CheckForSameResultHack();
		}
		
		private void HideButton()
		{
			gameObject.SetActive(false);
		}
		
		/// <summary>
		/// A value with no case, such as NONE, leaves the text unchanged but is still stored.
		/// </summary>
		private void SetComputerOption(ePlayerOption selectedOption)
		{
			switch(selectedOption)
			{
				case ePlayerOption.ROCK:
				textMesh.text = "Rock";
				break;
				
				case ePlayerOption.PAPER:
				textMesh.text = "Paper";
				break;
				
				case ePlayerOption.SCISSORS:
				textMesh.text = "Scissors";
				break;
			}
			RapBattleData.SetComputerSelectedOption(selectedOption);
		}
		
		private ePlayerOption ChooseRandomOption()
		{
			ePlayerOption _option = ePlayerOption.NONE;
			// With int bounds the maximum is excluded, so randomType is 0, 1 or 2 and NONE is
			// never returned.
			int randomType = Random.Range(0, 3);
			if(randomType == 0) _option = ePlayerOption.ROCK;
			else if(randomType == 1) _option = ePlayerOption.PAPER;
			else if(randomType == 2) _option = ePlayerOption.SCISSORS;
			return _option;
		}
		
		public void StartCycle()
		{
			doCycle = true;
		}
		
		public void StopCycle()
		{
			doCycle = false;
			CheckForSameResultHack();
		}
		
		/// <summary>
		/// Example: player ROCK with computer ROCK becomes PAPER, PAPER becomes SCISSORS, and
		/// SCISSORS becomes PAPER. If both are NONE, NONE is stored again.
		/// </summary>
		private void CheckForSameResultHack()
		{
			ePlayerOption compOption = RapBattleData.GetComputerSelectedOption();
			ePlayerOption humanOption = RapBattleData.GetPlayerSelectedOption();
			ePlayerOption newOption = ePlayerOption.NONE;
			
			if(compOption == humanOption)
			{
				if(humanOption == ePlayerOption.ROCK){
					newOption = ePlayerOption.PAPER;
				}else if(humanOption == ePlayerOption.PAPER){
					newOption = ePlayerOption.SCISSORS;
				}else if(humanOption == ePlayerOption.SCISSORS){
					newOption = ePlayerOption.PAPER;
				}
				Debug.LogWarning ("SAME OPTIONS SELECTED..FIXING: "+newOption);
				SetComputerOption(newOption);
			}
		}
	}
}
