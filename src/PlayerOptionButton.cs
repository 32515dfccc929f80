/*
 * A tk2d UI item that reports which player option it stands for.
 */
using UnityEngine;

public class PlayerOptionButton : tk2dUIItem {
	[SerializeField] private RapBattle.ePlayerOption buttonOption;
		
	public RapBattle.ePlayerOption GetButtonOption()
	{
		return buttonOption;
	}
}
