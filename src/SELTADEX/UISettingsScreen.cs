/*
 * Settings panel that slides in on a show request or when the about screen closes, and slides out
 * and deactivates on a hide request. Restart buttons inside it are shown only while a minigame is
 * on screen. The panel starts hidden, off at its out position, each time the component is enabled.
 */
using UnityEngine;
using Holoville.HOTween;

namespace SELTADEX{
	public class UISettingsScreen : MonoBehaviour
	{
		private bool bIsHidden;
		public GameObject 	gSettingsScreen;
		public Vector3 		vTransitionInPosition;
		public Vector3 		vTransitionOutPosition;

		public GameObject 	gBeckyBlitz;
		public GameObject 	gMenace;
		
		public GameObject[] gRestartBtn;
		
		void OnEnable()
		{
			gSettingsScreen.transform.localPosition = vTransitionOutPosition;
			gSettingsScreen.SetActive(false);
			bIsHidden = true;
			
			Messenger.AddListener(Events.SHOW_SETTINGS, ShowSettings);
			Messenger.AddListener(Events.HIDE_SETTINGS, HideSettings);
			Messenger.AddListener(Events.UI_SHOW_COMMON, ShowCommon);
			Messenger.AddListener(Events.HIDE_ABOUT, ShowSettings);

			// Minigame listeners are added only when restart buttons exist; OnDisable checks the
			// same condition so adds and removals stay paired.
			if(gRestartBtn.Length>0)
			{
				Messenger<EnumMiniGames>.AddListener(Events.UI_SHOW_MINIGAME, SetMiniGame);
				Messenger.AddListener(Events.UI_HIDE_MINIGAME, HideMiniGame);
			}

			gBeckyBlitz.SetActive(true);
			gMenace.SetActive(false);

			// Start with restart buttons hidden, matching the no-minigame state.
			HideMiniGame();
		}

		void OnDisable()
		{
			Messenger.RemoveListener(Events.HIDE_ABOUT, ShowSettings);
			Messenger.RemoveListener(Events.SHOW_SETTINGS, ShowSettings);
			Messenger.RemoveListener(Events.HIDE_SETTINGS, HideSettings);
			Messenger.RemoveListener(Events.UI_SHOW_COMMON, ShowCommon);

			if(gRestartBtn.Length>0)
			{
				Messenger<EnumMiniGames>.RemoveListener(Events.UI_SHOW_MINIGAME, SetMiniGame);
				Messenger.RemoveListener(Events.UI_HIDE_MINIGAME, HideMiniGame);
			}
		}

		void ShowCommon()
		{
		}

		void SetMiniGame(EnumMiniGames eMiniGame)
		{
			foreach(GameObject gObj in gRestartBtn)
			{
				gObj.SetActive(true);
			}
		}
		
		void HideMiniGame()
		{
			foreach(GameObject gObj in gRestartBtn)
			{
				gObj.SetActive(false);
			}
		}

		void ShowSettings()
		{
			bIsHidden = false;
			// Activated before the tween so the slide-in is visible from its first frame.
			gSettingsScreen.SetActive(true);
			TweenParms hoTParms = new TweenParms();
			hoTParms.UpdateType(UpdateType.TimeScaleIndependentUpdate);
			hoTParms.Prop("localPosition", vTransitionInPosition);
			HOTween.To(gSettingsScreen.transform, 0.45f, hoTParms);
		}

		void HideSettings()
		{
			TweenParms hoTParms = new TweenParms();
			// Deactivation waits for the 0.45 second slide-out to finish, via HideSettingsScreen.
			hoTParms.OnComplete(HideSettingsScreen);
			hoTParms.Prop("localPosition", vTransitionOutPosition);
			hoTParms.UpdateType(UpdateType.TimeScaleIndependentUpdate);
			HOTween.To(gSettingsScreen.transform, 0.45f, hoTParms);
		}

		void HideSettingsScreen()
		{
			gSettingsScreen.SetActive(false);
			bIsHidden = true;
		}
	}
}
