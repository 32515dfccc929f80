/*
 * On each wide audience shot, it shows the start button, or, once gameOver is set, waits four
 * seconds and broadcasts GAME_OVER. Releasing the button unhooks the handler, hides the button and
 * broadcasts RAP_START, which ends the audience segment.
 */
using UnityEngine;
using System.Collections;

namespace RapBattle {
	
	public class StartScreen : MonoBehaviour
	{
		[SerializeField] private tk2dUIItem uiItem;
		
		// Use this for initialization
		void Awake () {
			AddListeners();
		}
		
		private void AddListeners()
		{
			Messenger.AddListener(Events.RAP_START_SHOW_AUDIENCE_WIDE, HandleShowAudienceWide);
			Messenger.AddListener(Events.RAP_END_SHOW_AUDIENCE_WIDE, HandleShowAudienceWideEnd);
		}
		
		void OnDestroy()
		{
			RemoveListeners();
		}
		
		private void RemoveListeners()
		{
			Messenger.RemoveListener(Events.RAP_START_SHOW_AUDIENCE_WIDE, HandleShowAudienceWide);
			Messenger.RemoveListener(Events.RAP_END_SHOW_AUDIENCE_WIDE, HandleShowAudienceWideEnd);
		}
		
		private void HandleShowAudienceWide()
		{
			Debug.Log ("StartScreen::HandleShowAudienceWide::GameOver="+RapBattleData.gameOver);
			if(RapBattleData.gameOver)
			{
				StartCoroutine (ShowEnding());
			}
			else
			{
				uiItem.gameObject.SetActive(true);
				// Removed again in HandleReleaseStart, so each showing adds one handler and a
				// release fires RAP_START once.
				uiItem.OnRelease += HandleReleaseStart;
			}
		}
		
		private IEnumerator ShowEnding()
		{
			// The restart screen appears only after this pause.
			yield return new WaitForSeconds(4f);
			Debug.Log ("ShowEnding");
			Messenger.Broadcast(RapBattleEvents.GAME_OVER);
		}
		
		private void HandleShowAudienceWideEnd()
		{
			
		}
		
		private void HandleReleaseStart()
		{
			Debug.Log ("StartScreen::HandleReleaseStart");
			uiItem.OnRelease -= HandleReleaseStart;
			uiItem.gameObject.SetActive(false);
			
			Messenger.Broadcast(Events.RAP_START);
		}
	}
}
