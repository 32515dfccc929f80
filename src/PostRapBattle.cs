/*
 * Applies its positions when CHAR_POS_POST_RAPBATTLE fires, then two seconds later broadcasts
 * CHAR_POS_PRE_WHOOPIE. Both PreWhoopie and MinigameLauchController listen for that event, so this
 * step leads on to the Whoopie minigame.
 */
using UnityEngine;
using System.Collections;

public class PostRapBattle : AbstractCharacterPosition
{
	public PostRapBattle() {}
	
	public override void Awake()
	{
		// Set before base.Awake so the base class subscribes to this event.
		triggerEvent = Events.CHAR_POS_POST_RAPBATTLE;
		base.Awake();
	}
	
	public override void MoveCharactersToPosition()
	{
		base.MoveCharactersToPosition();
		// Runs after the base move, so the two-second wait starts once the characters are already
		// placed.
		StartCoroutine(WaitForPreWhoopie());
	}
	
	private IEnumerator WaitForPreWhoopie()
	{
		yield return new WaitForSeconds(2f);
		Messenger.Broadcast(Events.CHAR_POS_PRE_WHOOPIE);
	}
	
	protected override void AddListeners()
	{
		base.AddListeners();
	}
	
	protected override void RemoveListeners()
	{
		base.RemoveListeners();
	}
	
	private void HandleItemCollected(eCollectableType collectableType)
	{
	
	}
}
