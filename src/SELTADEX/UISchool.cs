/*
 * Hides the school object while a minigame is shown and shows it again when the minigame is
 * hidden; the minigame type passed with the event is ignored.
 */
using UnityEngine;

namespace SELTADEX
{
	public class UISchool : MonoBehaviour {
		public GameObject		gSchoolObject;

		void OnEnable()
		{
			Messenger<EnumMiniGames>.AddListener(Events.UI_SHOW_MINIGAME, HideSelf);
			Messenger.AddListener(Events.UI_HIDE_MINIGAME, ShowSelf);
		}

		void OnDisable()
		{
			Messenger<EnumMiniGames>.RemoveListener(Events.UI_SHOW_MINIGAME, HideSelf);
			Messenger.RemoveListener(Events.UI_HIDE_MINIGAME, ShowSelf);
		}

		void HideSelf(EnumMiniGames eMinigame)
		{
			gSchoolObject.SetActive(false);
		}

		void ShowSelf()
		{
			gSchoolObject.SetActive(true);
		}
	}
}
