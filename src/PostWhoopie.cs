/*
 * Character-position set applied when CHAR_POS_POST_WHOOPIE fires after a return from Whoopie. Its
 * listener and move overrides just call the base class.
 */
using UnityEngine;
using System.Collections;

public class PostWhoopie : AbstractCharacterPosition
{
	[SerializeField]
	private AudioClip endGameSound;
	
	public PostWhoopie() {}
	
	public override void Awake()
	{
		// Must be set before base.Awake, which subscribes only to a non-empty event name.
		triggerEvent = Events.CHAR_POS_POST_WHOOPIE;
		base.Awake();
	}
	
	public override void MoveCharactersToPosition()
	{
		base.MoveCharactersToPosition();
	}
	
	private IEnumerator WaitForPreWhoopie()
	{
		yield return new WaitForSeconds(2f);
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
