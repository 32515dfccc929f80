/*
 * Moves the characters into pre-Whoopie positions in two ways: when CHAR_POS_PRE_WHOOPIE fires, or
 * when a collectable sequence completes while minigameRapBattle is true, minigameSurfNTurf is
 * false and every collected count is 6. Both listeners are added and removed together with the
 * base ones.
 */
using UnityEngine;

public class PreWhoopie : AbstractCharacterPosition
{
	public PreWhoopie() {}
	
	public override void Awake()
	{
		triggerEvent = Events.CHAR_POS_PRE_WHOOPIE;
		base.Awake();
	}
	
	protected override void AddListeners()
	{
		base.AddListeners();
		
		// A second listener, added after the base one, so this set can also be triggered by
		// collection progress and not only by its own event.
		Messenger<eCollectableType>.AddListener(Events.SCHOOL_COLLECTABLE_COLLECTED_SEQUENCE_COMPLETE, HandleItemCollected);
	}
	
	protected override void RemoveListeners()
	{
		base.RemoveListeners();
		
		Messenger<eCollectableType>.RemoveListener(Events.SCHOOL_COLLECTABLE_COLLECTED_SEQUENCE_COMPLETE, HandleItemCollected);
	}
	
	/// <summary>
	/// The collectable type is ignored; only the game-state flags and counts decide whether the
	/// move happens.
	/// </summary>
	private void HandleItemCollected(eCollectableType collectableType)
	{
		// Only ever do this between the RapBattle and the Whoopie minigames
		if(Singleton<GameStateManager>.Instance.gameState.minigameRapBattle == true && Singleton<GameStateManager>.Instance.gameState.minigameSurfNTurf == false)
		{
			// Have all the pranks been collected
			if(Singleton<GameStateManager>.Instance.gameState.GetTotalPranksCollected() == 6 && Singleton<GameStateManager>.Instance.gameState.GetTotalPartsCollected() == 6 && Singleton<GameStateManager>.Instance.gameState.GetTotalHomeworkCollected() == 6)
			{
				Debug.Log ("Activate pre-Whoopie positions");
				
				// Switch cameras - Move the char positions
					MoveCharactersToPosition();
			}
		}
	}
}
