/*
 * A UIScreen subtype with no members of its own, used for main-menu screens.
 */
using UnityEngine;

namespace SELTADEX
{
	public class UIMainMenuScreen : UIScreen {
	}
}
