/*
 * Runs the player's pick. On round start the panel of three buttons slides in from offScreenPos,
 * and tap handlers are attached only once it arrives. A tap stores the option, remembers that
 * button's home position and tweens the button to selectedButtonTargetPos. On arrival the
 * selection events are broadcast, the button is hidden and the panel slides out. After the
 * slide-out, RAP_COMPARE_CHOICES is broadcast. RAP_COMPARE_CHOICES_END is passed on as
 * RAP_END_ROUND_START.
 */
using UnityEngine;
using Holoville.HOTween;

namespace RapBattle
{
	public class PlayerSelect : MonoBehaviour
	{
		[SerializeField] private PlayerOptionButton btnRock;
		[SerializeField] private PlayerOptionButton btnPaper;
		[SerializeField] private PlayerOptionButton btnScissors;
		
		[SerializeField] private Transform selectedButtonTargetPos;
		
		private Vector3 initialPos;
		private Vector3 targetPos;
		[SerializeField] private Vector3 offScreenPos = Vector3.zero;
		[SerializeField] private float tweenInTime = 1f;
		[SerializeField] private float tweenOutTime = 1f;
		
		private tk2dUIItem selectedItem;
		
		private Vector3 btnRockOriginalPos;
		private Vector3 btnPaperOriginalPos;
		private Vector3 btnScissorsOriginalPos;
		
		private Vector3 useResetPos;
	
		// Use this for initialization
		void Awake () {
			
			// Home positions are captured before any tween moves the buttons, so ShowButtons can
			// restore the layout each round.
			initialPos = transform.localPosition;
			
			btnRockOriginalPos = btnRock.transform.localPosition;
			btnPaperOriginalPos = btnPaper.transform.localPosition;
			btnScissorsOriginalPos = btnScissors.transform.localPosition;
			
			Messenger.AddListener(Events.RAP_START_ROUND_START, HandleRapRoundStart);
			Messenger.AddListener(Events.RAP_COMPARE_CHOICES_END, HandleCompareChoicesEnd);
		}
		
		void OnDestroy()
		{
			RemoveListeners();
		}
		
		private void RemoveListeners()
		{
			Messenger.RemoveListener(Events.RAP_START_ROUND_START, HandleRapRoundStart);
			Messenger.RemoveListener(Events.RAP_COMPARE_CHOICES_END, HandleCompareChoicesEnd);
		}
		
		private void HandleRapRoundStart()
		{
			ShowButtons();
		}
		
		private void HandleCompareChoicesEnd()
		{
			Messenger.Broadcast(Events.RAP_END_ROUND_START);
		}
		
		public void ShowButtons()
		{
			// Snaps the panel off-screen and each button home, so every round starts from the same
			// layout.
			transform.localPosition = offScreenPos;
			btnRock.transform.localPosition = btnRockOriginalPos;
			btnPaper.transform.localPosition = btnPaperOriginalPos;
			btnScissors.transform.localPosition = btnScissorsOriginalPos;
			// Last round's pick was hidden and left at the target, so it is reactivated here.
			if(selectedItem != null)
			{
				selectedItem.transform.localPosition = useResetPos;
				selectedItem.gameObject.SetActive(true);
				selectedItem = null;
			}
			// Buttons stay untappable until this tween completes.
			HOTween.To(transform, tweenInTime, new TweenParms().Prop("localPosition", initialPos).OnComplete(HandleButtonsShown));
		}
		
		public void HideButtons()
		{
			// Removing a handler that is not subscribed has no effect, so this can follow the
			// removal already done on tap.
			RemoveButtonListeners();
			HOTween.To(transform, tweenOutTime, new TweenParms().Prop("localPosition", offScreenPos).OnComplete(HandleButtonsHidden));
		}
		
		private void HandleButtonsShown()
		{
			AddButtonListeners();
		}
		
		private void HandleButtonsHidden()
		{
			RemoveButtonListeners();
			EndRound();
		}
		
		private void EndRound()
		{
			Messenger.Broadcast(Events.RAP_COMPARE_CHOICES);
		}
		
		private void AddButtonListeners()
		{
			btnRock.OnReleaseUIItem += HandleButtonSelect;
			btnPaper.OnReleaseUIItem += HandleButtonSelect;
			btnScissors.OnReleaseUIItem += HandleButtonSelect;
		}
		
		private void RemoveButtonListeners()
		{
			btnRock.OnReleaseUIItem -= HandleButtonSelect;
			btnPaper.OnReleaseUIItem -= HandleButtonSelect;
			btnScissors.OnReleaseUIItem -= HandleButtonSelect;
		}
		
		private void HandleButtonSelect(tk2dUIItem selectedBtn)
		{
			Debug.Log ("PlayerSelect::HandleButtonSelect="+selectedBtn);
			// Removed at the first tap so a second tap during the move to the target cannot pick again.
			RemoveButtonListeners();
			selectedItem = selectedBtn;
			// GetComponent returns null, and this line throws, if the tapped item has no
			// PlayerOptionButton.
			RapBattle.ePlayerOption _option = selectedBtn.GetComponent<PlayerOptionButton>().GetButtonOption();
			RapBattleData.SetPlayerSelectedOption(_option);
			// Chooses the position to restore next round; NONE keeps the previous value.
			switch(_option)
			{
				case RapBattle.ePlayerOption.ROCK:
				Debug.Log ("PlayerSelect: ROCK");
				useResetPos = btnRockOriginalPos;
				break;
				case RapBattle.ePlayerOption.PAPER:
				Debug.Log ("PlayerSelect: PAPER");
				useResetPos = btnPaperOriginalPos;
				break;
				case RapBattle.ePlayerOption.SCISSORS:
				Debug.Log ("PlayerSelect: SCISSORS");
				useResetPos = btnScissorsOriginalPos;
				break;
			}
			MoveSelectedButtonToTargetPos(selectedBtn);
		}
		
		
		
		private void MoveSelectedButtonToTargetPos(tk2dUIItem item)
		{
			HOTween.To(item.transform, 1f, new TweenParms().Prop("localPosition", selectedButtonTargetPos.localPosition).OnComplete(OnSelectedButtonMovedToTarget));
		}
		
		private void OnSelectedButtonMovedToTarget()
		{
			// Both broadcasts run in this one call, so the computer button is shown and its
			// cycling stopped before its Update can reroll. The tie check reads the option stored
			// on tap.
			Messenger.Broadcast(Events.RAP_ROUND_START_HIGHLIGHTED_SELECTION);
			selectedItem.gameObject.SetActive(false);
			HideButtons();
			Messenger.Broadcast(Events.RAP_PLAYER_SELECTED_OPTION);
		}
	}
}
