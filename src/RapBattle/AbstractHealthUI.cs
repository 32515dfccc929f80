/*
 * Base for the health displays: heart sprites and a health count starting at three.
 */
using UnityEngine;

namespace RapBattle {
	public class AbstractHealthUI : MonoBehaviour {
		[SerializeField] protected tk2dSprite[] healthIcons;
		protected int currentHealth = 3;
	}
}
