// Stage applied on returning from the AiNoCorridor scene.
using UnityEngine;

public class PostAiNoCorridorPosition : AbstractCharacterPosition
{
	public PostAiNoCorridorPosition() {}
	
	public override void Awake()
	{
		triggerEvent = Events.CHAR_POS_POST_AINOCORRIDOR;
		base.Awake();
	}
}
