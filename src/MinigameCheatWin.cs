/*
 * Marks one minigame as won on demand: pressing W, or calling DoCheatWin, sets that game's
 * completion flag and last level name, saves the game state, then loads the Interstitial scene a
 * moment later.
 */
using UnityEngine;
using System.Collections;

public class MinigameCheatWin : MonoBehaviour {

	[SerializeField]
	EnumMiniGames minigameType;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.W))
		{
			DoCheatWin();
		}
	}

	public void DoCheatWin()
	{
		// Enum values with no case set no flag, but the state is still saved and the scene still
		// changes.
		switch(minigameType)
		{
			case EnumMiniGames.AINOCORRIDOR:
			Singleton<GameStateManager>.Instance.gameState.minigameAiNoCorridor = true;
			Singleton<SchoolSceneManager>.Instance.lastLoadedLevelName = "AiNoCorridor";
			break;
			case EnumMiniGames.PINBALL:
			Singleton<GameStateManager>.Instance.gameState.minigamePinball = true;
			Singleton<SchoolSceneManager>.Instance.lastLoadedLevelName = "Pinball";
			break;
			case EnumMiniGames.RAPBATTLE:
			Singleton<GameStateManager>.Instance.gameState.minigameRapBattle = true;
			Singleton<SchoolSceneManager>.Instance.lastLoadedLevelName = "RapBattle";
			break;
			case EnumMiniGames.WHOOPIE:
			Singleton<GameStateManager>.Instance.gameState.minigameSurfNTurf = true;
			Singleton<SchoolSceneManager>.Instance.lastLoadedLevelName = "Whoopie";
			break;
		}

		Singleton<GameStateManager>.Instance.SaveGameState();
		StartCoroutine(LoadSchool());
	}

	IEnumerator LoadSchool()
	{
		// WaitForSeconds counts scaled time, so the scene does not load while Time.timeScale is 0.
		yield return new WaitForSeconds(0.1f);
		Application.LoadLevel("Interstitial");
	}
}
