/*
 * Decides when to leave the school scene for a minigame, reacting to completed collectable
 * sequences and to the pre-Whoopie event. Progress is read from the minigame flags and collected
 * counts in GameStateManager's gameState. Every load except Pinball waits two seconds in a
 * coroutine before calling Application.LoadLevel.
 */
using UnityEngine;
using System.Collections;

public class MinigameLauchController : MonoBehaviour
{	
	public MinigameLauchController() {}
	
	private void Start()
	{
		AddListeners();
	}
	
	private void OnDestroy() {
		Debug.Log ("Destroying MinigameLauchController");
		RemoveListeners();
	}
	
	private void AddListeners()
	{
		// Subscribed in Start and removed in OnDestroy, so these handlers exist only while this
		// object is alive.
		Messenger<eCollectableType>.AddListener(Events.SCHOOL_COLLECTABLE_COLLECTED_SEQUENCE_COMPLETE, HandleCollectableItemSequenceComplete);
	
		Messenger.AddListener(Events.CHAR_POS_PRE_WHOOPIE, HandlePreWhoopie);
	}
	
	private void RemoveListeners()
	{
	Messenger<eCollectableType>.RemoveListener(Events.SCHOOL_COLLECTABLE_COLLECTED_SEQUENCE_COMPLETE, HandleCollectableItemSequenceComplete);
	
	Messenger.RemoveListener(Events.CHAR_POS_PRE_WHOOPIE, HandlePreWhoopie);
	}
	
	private void HandleCollectableItemSequenceComplete(eCollectableType collectable)
	{
		Debug.Log("MinigameLauchController::HandleCollectableItemSequenceComplete=" + collectable);
		
		// The Mirror loads Pinball immediately, yet the method goes on to the later checks, which
		// may still start a delayed load as well.
		if (collectable == eCollectableType.MIRROR) {
			Application.LoadLevel("Pinball");
		}

		
		Debug.Log ("GameStateManager.Instance.gameState.minigameAiNoCorridor=" + Singleton<GameStateManager>.Instance.gameState.minigameAiNoCorridor);
		// AiNoCorridor starts only while its flag is false, the completed item is one of the six
		// prank types, and the prank total has reached 6. For example, collecting the sixth prank
		// starts the coroutine, and the return skips the rap-battle check.
		if(Singleton<GameStateManager>.Instance.gameState.minigameAiNoCorridor == false)
		{
			if(collectable == eCollectableType.INQUISITOR || collectable == eCollectableType.MIRROR || collectable == eCollectableType.QUEEN || collectable == eCollectableType.ROPE || collectable == eCollectableType.TULIP || collectable == eCollectableType.WHOOPIE)
			{
				Debug.Log ("MinigameLauchController::" + Singleton<GameStateManager>.Instance.gameState.GetTotalPranksCollected());
				if(Singleton<GameStateManager>.Instance.gameState.GetTotalPranksCollected() == 6)
				{
					StartCoroutine(TempWaitForAiNoCorridor());
					return;
				}
			}
		}
		
		// The rap battle needs 6 pranks, 6 parts and 6 homework with its flag unset; here the type
		// of the completed item does not matter.
		if(Singleton<GameStateManager>.Instance.gameState.minigameRapBattle == false)
		{
			// Have all the pranks been collected
			if(Singleton<GameStateManager>.Instance.gameState.GetTotalPranksCollected() == 6 && Singleton<GameStateManager>.Instance.gameState.GetTotalPartsCollected() == 6 && Singleton<GameStateManager>.Instance.gameState.GetTotalHomeworkCollected() == 6)
			{
				StartCoroutine(TempWaitForRapBattle());
			}
		}
	}
	
	private void HandlePreWhoopie()
	{
		// PostRapBattle broadcasts this event two seconds after applying its positions, so
		// together with this delay, Whoopie loads about four seconds after the post-rap-battle
		// move.
		StartCoroutine(TempWaitForPreWhoopie());
	}
	
	private IEnumerator TempWaitForPreWhoopie()
	{
		Debug.Log("MinigameLauchController::TempWaitForPreWhoopie");
		yield return new WaitForSeconds(2f);
		Application.LoadLevel("Whoopie");
	}
	
	private IEnumerator TempWaitForAiNoCorridor()
	{
		Debug.Log("MinigameLauchController::TempWaitForAiNoCorridor");
		yield return new WaitForSeconds(2f);
		Application.LoadLevel("AiNoCorridor");
	}
	
	private IEnumerator TempWaitForRapBattle()
	{
		Debug.Log("MinigameLauchController::TempWaitForRapBattle");
		yield return new WaitForSeconds(2f);
		Application.LoadLevel("RapBattle");
	}
}
