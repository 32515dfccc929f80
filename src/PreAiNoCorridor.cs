using UnityEngine;

/// <summary>
/// Also activates itself, without its trigger event, when the sixth prank completes a collection
/// sequence.
/// </summary>
public class PreAiNoCorridor : AbstractCharacterPosition
{	
	public PreAiNoCorridor() {}
	
	public override void Awake()
	{
		triggerEvent = Events.CHAR_POS_PRE_AINOCORRIDOR;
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
		// Only ever do this if there havent been the AiNoCorridor minigame before
		if(Singleton<GameStateManager>.Instance.gameState.minigameAiNoCorridor == false)
		{
			// Have all the pranks been collected
			if(Singleton<GameStateManager>.Instance.gameState.GetTotalPranksCollected() == 6)
			{
				Debug.Log ("Activate pre-AiNoCorridor positions");
				
				// Switch cameras - Move the char positions
					MoveCharactersToPosition();
			}
		}
	}
}
