/*
 * On scene start, chooses which character-position set to trigger from the minigame level recorded
 * in SchoolSceneManager.lastLoadedLevelName. For Pinball, AiNoCorridor, RapBattle or Whoopie it
 * clears the name and broadcasts the matching post-minigame event. Any other value, including
 * empty, is treated as the intro: the start event goes out after a one-second delay, and
 * collectables are set up in intro mode.
 */
using UnityEngine;

public class CharacterPositionController : MonoBehaviour {
	
	private AbstractCharacterPosition[] charPositions;
	
	void Start () {
		charPositions = gameObject.GetComponentsInChildren<AbstractCharacterPosition>();
		
		bool isIntro = false;
		
		// The name is cleared in each matched branch, so reloading this scene without a new
		// minigame in between falls through to the intro branch.
		if(Singleton<SchoolSceneManager>.Instance.lastLoadedLevelName == "Pinball") {
			Singleton<SchoolSceneManager>.Instance.lastLoadedLevelName = string.Empty;
			Messenger.Broadcast(Events.CHAR_POS_POST_PINBALL);
		} else if(Singleton<SchoolSceneManager>.Instance.lastLoadedLevelName == "AiNoCorridor") {
			Singleton<SchoolSceneManager>.Instance.lastLoadedLevelName = string.Empty;
			Debug.Log("CharacterPositionController::Broadcast: " + Events.CHAR_POS_POST_AINOCORRIDOR);
			Messenger.Broadcast(Events.CHAR_POS_POST_AINOCORRIDOR);
		} else if(Singleton<SchoolSceneManager>.Instance.lastLoadedLevelName == "RapBattle") {
			Singleton<SchoolSceneManager>.Instance.lastLoadedLevelName = string.Empty;
			Messenger.Broadcast(Events.CHAR_POS_POST_RAPBATTLE);
		} else if(Singleton<SchoolSceneManager>.Instance.lastLoadedLevelName == "Whoopie") {
			Singleton<SchoolSceneManager>.Instance.lastLoadedLevelName = string.Empty;
			Messenger.Broadcast(Events.CHAR_POS_POST_WHOOPIE);
		} else {
			isIntro = true;
			// Invoke looks up StartGame by its string name, so renaming that method would stop the
			// intro event from ever being broadcast.
			Invoke("StartGame", 1f);
		}
		
		// isIntro is true only when no recognised minigame name was found.
		Singleton<SchoolSceneManager>.Instance.collectableController.StartSetup(isIntro);
	}
	
	private void StartGame()
	{
		Messenger.Broadcast(Events.CHAR_POS_START);
	}
}
