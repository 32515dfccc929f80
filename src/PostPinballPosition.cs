/*
 * Character-position set applied when CHAR_POS_POST_PINBALL fires, which
 * CharacterPositionController broadcasts after a return from Pinball.
 */
using UnityEngine;

public class PostPinballPosition : AbstractCharacterPosition
{
	public PostPinballPosition() {}
	
	public override void Awake()
	{
		triggerEvent = Events.CHAR_POS_POST_PINBALL;
		base.Awake();
	}
}
