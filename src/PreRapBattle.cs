using UnityEngine;

/// <summary>
/// Also activates when all three collection counts reach six, as long as RapBattle has not been
/// played.
/// </summary>
public class PreRapBattle : AbstractCharacterPosition
{
	public PreRapBattle() {}
	
	public override void Awake()
	{
		triggerEvent = Events.CHAR_POS_PRE_RAPBATTLE;
		base.Awake();
	}
	
	protected override void AddListeners()
	{
		base.AddListeners();
		
		Messenger<eCollectableType>.AddListener(Events.SCHOOL_COLLECTABLE_COLLECTED_SEQUENCE_COMPLETE, HandleItemCollected);
	}
	
	protected override void RemoveListeners()
	{
		base.RemoveListeners();
		
		Messenger<eCollectableType>.RemoveListener(Events.SCHOOL_COLLECTABLE_COLLECTED_SEQUENCE_COMPLETE, HandleItemCollected);
	}
	
	private void HandleItemCollected(eCollectableType collectableType)
	{
		// Only ever do this if there havent been the RapBattle minigame before
		if(Singleton<GameStateManager>.Instance.gameState.minigameRapBattle == false)
		{
			// Have all the pranks been collected
			if(Singleton<GameStateManager>.Instance.gameState.GetTotalPranksCollected() == 6 && Singleton<GameStateManager>.Instance.gameState.GetTotalPartsCollected() == 6 && Singleton<GameStateManager>.Instance.gameState.GetTotalHomeworkCollected() == 6)
			{
				Debug.Log ("Activate pre-RAP BATTLE positions");
				
				// Switch cameras - Move the char positions
					MoveCharactersToPosition();
			}
		}
	}
}
