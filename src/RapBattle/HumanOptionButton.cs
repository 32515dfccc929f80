/*
 * Shows the player's chosen option as text. It is hidden in Start and at each round start. It is
 * shown and filled from RapBattleData when the highlighted-selection or selected-option event
 * fires. On RAP_COMPARE_CHOICES, if the human won, it pulses and then broadcasts the compare-end
 * event.
 */
using UnityEngine;
using Holoville.HOTween;

namespace RapBattle {
	public class HumanOptionButton : MonoBehaviour
	{
		[SerializeField] private tk2dTextMesh textMesh;
		private ePlayerOption buttonOption;
		
		private Vector3 startPos;
		[SerializeField] private float tweenInTime = 1f;
		[SerializeField] private Vector3 offScreenPos = Vector3.zero;
	
		// Use this for initialization
		void Start ()
		{
			startPos = transform.localPosition;
			// Listeners are added before hiding; Messenger calls the handlers on the inactive
			// object, and that is how it becomes visible again.
			AddListeners();
			HideButton();
		}
		
		private void AddListeners()
		{
			Messenger.AddListener(Events.RAP_START_ROUND_START, HandleRoundStart);
			Messenger.AddListener(Events.RAP_PLAYER_SELECTED_OPTION, HandlePlayerSelectedOption);
			Messenger.AddListener(Events.RAP_ROUND_START_HIGHLIGHTED_SELECTION, HandlePlayerHighlightedSelection);
			Messenger.AddListener(Events.RAP_COMPARE_CHOICES, HandleCompareChoices);
		}
		
		void OnDestroy()
		{
			RemoveListeners();
		}
		
		private void RemoveListeners()
		{
			Messenger.RemoveListener(Events.RAP_START_ROUND_START, HandleRoundStart);
			Messenger.RemoveListener(Events.RAP_PLAYER_SELECTED_OPTION, HandlePlayerSelectedOption);
			Messenger.RemoveListener(Events.RAP_ROUND_START_HIGHLIGHTED_SELECTION, HandlePlayerHighlightedSelection);
			Messenger.RemoveListener(Events.RAP_COMPARE_CHOICES, HandleCompareChoices);
		}
		
		private void HandleRoundStart()
		{
			HideButton();
		}
		
		private void HandlePlayerSelectedOption()
		{
			SetOption();
			ShowButton();
		}
	
		private void ShowButton()
		{
			gameObject.SetActive(true);
		}
		
		private void HandleCompareChoices()
		{
			if(RapBattleData.GetWinnerType() == eWinnerType.HUMAN)
			{
				// Two 0.4-second yoyo loops scale up to 1.5 and back; OnComplete then broadcasts
				// compare-end.
				HOTween.To(transform, 0.4f, new TweenParms().Prop("localScale", new Vector3(1.5f, 1.5f, 1.5f)).OnComplete(HandleHighlightComplete).Loops(2, LoopType.Yoyo));
			}
		}
		
		private void HandleHighlightComplete()
		{
			Messenger.Broadcast(Events.RAP_COMPARE_CHOICES_END);
		}
		
		private void HideButton()
		{
			gameObject.SetActive(false);
		}
		
		private void HandlePlayerHighlightedSelection()
		{
			ShowButton();
			SetOption();
		}
		
		/// <summary>
		/// Reads the stored player option; NONE leaves the previous text in place.
		/// </summary>
		private void SetOption()
		{
			switch(RapBattleData.GetPlayerSelectedOption())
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
		}
	}	
}
