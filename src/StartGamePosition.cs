/*
 * Intro character-position set, triggered by CHAR_POS_START, which CharacterPositionController
 * broadcasts one second after scene start when no minigame was last loaded.
 */
using UnityEngine;

public class StartGamePosition : AbstractCharacterPosition
{	
	public StartGamePosition() {}
	
	public override void Awake()
	{
		triggerEvent = Events.CHAR_POS_START;
		base.Awake();
	}
}
