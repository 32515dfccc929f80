/*
 * Holds an EnumCharacter value for its GameObject, set in the Inspector.
 */
using UnityEngine;

namespace SELTADEX
{
	public class UICharacterPortrait : MonoBehaviour
	{
		public EnumCharacter eCharacter;
	}
}
