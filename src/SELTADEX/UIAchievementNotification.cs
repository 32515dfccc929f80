/*
 * Shows a sliding popup with an achievement's title and badge, or queues achievement IDs while a
 * minigame is running. Entering a minigame switches on storage mode; finishing it switches it off
 * and shows the first queued entry. Each popup hides itself after a wait, and the hide tween's
 * completion shows the next queued ID, so a backlog plays out one popup at a time until the list
 * is empty.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween;
using ZALMENIA;

namespace SELTADEX{
	public class UIAchievementNotification : MonoBehaviour {
		
		public	GameObject		pNotification;
		public	tk2dTextMesh	pTextMesh;
		public	tk2dSprite		pBadgeSprite;
		
		public	Vector3			vTransitionIn;
		public	Vector3			vTransitionOut;

		/// <summary>
		/// Queued IDs in arrival order; created on enable and dropped on disable.
		/// </summary>
		private List<string> achievementsStorage;
		private bool storeAchievements;

		void OnStart() {
		}

		void OnEnable()
		{
			achievementsStorage = new List<string>();
			Debug.Log("Enable notification object");
			Messenger<string>.AddListener(Events.SHOW_ACHIEVEMENT_NOTIFICATION, tryToShowAchievement);
			Messenger.AddListener(Events.HIDE_ACHIEVEMENT_NOTIFICATION, HideAchievementNotification);
			Messenger.AddListener(Events.ENTER_A_MINIGAME, StartStorageMode);
			Messenger.AddListener(Events.FINISH_A_MINIGAME, EndStorageMode);
			pNotification.transform.localPosition = vTransitionIn;
			pNotification.SetActive(false);
		}

		void OnDisable()
		{
			Debug.Log("Disable notification object");
			Messenger<string>.RemoveListener(Events.SHOW_ACHIEVEMENT_NOTIFICATION, tryToShowAchievement);
			Messenger.RemoveListener(Events.HIDE_ACHIEVEMENT_NOTIFICATION, HideAchievementNotification);
			Messenger.RemoveListener(Events.ENTER_A_MINIGAME, StartStorageMode);
			Messenger.RemoveListener(Events.FINISH_A_MINIGAME, EndStorageMode);
			achievementsStorage = null;
		}

		void tryToShowAchievement(string achievementID) {
			if(!storeAchievements) {
				ShowAchievementNotification(achievementID);
			} else {
				// While storing, an ID already waiting in the queue is not added again.
				if(!achievementsStorage.Contains(achievementID)) {
					achievementsStorage.Add(achievementID);
				}
			}
		}

		void ShowAchievementNotification(string achievementID)
		{
			// The ID must exist in LORVETIX_Center.achievements, because its title and unlockableId
			// are read directly.
			LORVETIX.Achievement lastAchievement = ZALMENIA.LORVETIX_Center.achievements.achievementWithID(achievementID);
			Debug.Log(lastAchievement.title);

			pTextMesh.text = lastAchievement.title;
			pNotification.SetActive(true);
			// Reset to the start position so every popup slides in from the same place, even if
			// one is still moving.
			pNotification.transform.localPosition = vTransitionIn;
			HOTween.To(pNotification.transform, 0.75f, "localPosition", vTransitionOut);
			
			StartCoroutine(HideAchievementNotificationWait());
			
			pBadgeSprite.SetSprite(pBadgeSprite.GetSpriteIdByName(lastAchievement.unlockableId));
		}

		IEnumerator HideAchievementNotificationWait ()
		{
			// The wait starts together with the slide-in, so a popup with more IDs queued behind
			// it lasts about 1.5 + 0.75 = 2.25 seconds, against 4 + 0.75 = 4.75 for the last one,
			// whose ID was already removed from the list.
			if(achievementsStorage.Count > 0) {
				yield return new WaitForSeconds(1.5f);
			} else {
				yield return new WaitForSeconds(4.0f);
			}

			HideAchievementNotification();
		}

		void HideAchievementNotification()
		{
			TweenParms hoTparms = new TweenParms();
			hoTparms.OnComplete(Hidden);
			hoTparms.Prop("localPosition", vTransitionIn);
			HOTween.To(pNotification.transform, 0.75f, hoTparms);
		}

		/// <summary>
		/// Runs when the slide-out tween ends; pulling the next ID here chains queued popups
		/// without overlap.
		/// </summary>
		void Hidden()
		{
			pNotification.SetActive(false);

			if(achievementsStorage.Count > 0)
			{
				showFirstAchievementInStorage();
			}

		}

		void StartStorageMode()
		{
			Debug.Log("Start storage mode");
			storeAchievements = true;
		}

		void EndStorageMode()
		{
			Debug.Log("End storage mode");
			storeAchievements = false;
			if(achievementsStorage.Count > 0)
			{
				showFirstAchievementInStorage();
			}
		}

		void showFirstAchievementInStorage()
		{
			if(achievementsStorage.Count > 0)
			{
				string currentAchievmentID = achievementsStorage[0];
				achievementsStorage.RemoveAt(0);
				ShowAchievementNotification(currentAchievmentID);
			}
		}
	}
}
