/*
 * Loads and saves the player's progress flags through PlayerPrefs. On Awake and after each level
 * load it rebuilds gameState from the stored keys, so in-memory changes not yet saved are
 * replaced. SaveGameState writes every flag back and flushes it to disk. Each flag is stored as an
 * int under a key equal to its GameState field name, 1 for true and 0 for false.
 */
using UnityEngine;

public class GameStateManager : Singleton<GameStateManager> {
	
	/// <summary>
	/// The collectables found.
	/// </summary>
	private eCollectableType[] collectablesFound;

	/// <summary>
	/// A new instance replaces this on every GetGameState call, so any caller holding an older
	/// reference keeps the stale flags.
	/// </summary>
	public GameState gameState;

	protected GameStateManager() {
		
	}
	
	
	/// <summary>
	/// Awake this instance.
	/// </summary>
	private void Awake() 
	{		
		Debug.Log("GameStateManager::AWAKE");
		SetupReferences();
	}
	/// <summary>
	/// Raises the level was loaded event.
	/// </summary>
	private void OnLevelWasLoaded() {
		// Reloading on scene change discards unsaved flags, so SaveGameState has to run before a
		// scene switch for progress to survive it.
		SetupReferences();
	}
	
	/// <summary>
	/// Setups the references.
	/// </summary>
	private void SetupReferences() 
	{
		// Reading is the only setup step; nothing is written back first.
		GetGameState();
	}
	
	/// <summary>
	/// Saves the state of the game.
	/// </summary>
	public void SaveGameState() 
	{
		// Convert.ToInt32 maps true to 1 and false to 0. These key strings must match the ones
		// read in GetGameState exactly, or a saved flag reads back as false.
		PlayerPrefs.SetInt("collectableTulip", System.Convert.ToInt32(gameState.collectableTulip));
		PlayerPrefs.SetInt("collectableRope", System.Convert.ToInt32(gameState.collectableRope));
		PlayerPrefs.SetInt("collectableMirror", System.Convert.ToInt32(gameState.collectableMirror));
		PlayerPrefs.SetInt("collectableWhoopie", System.Convert.ToInt32(gameState.collectableWhoopie));
		PlayerPrefs.SetInt("collectableInquisitor", System.Convert.ToInt32(gameState.collectableInquisitor));
		PlayerPrefs.SetInt("collectableQueen", System.Convert.ToInt32(gameState.collectableQueen));
		PlayerPrefs.SetInt("collectablePart1", System.Convert.ToInt32(gameState.collectablePart1));
		PlayerPrefs.SetInt("collectablePart2", System.Convert.ToInt32(gameState.collectablePart2));
		PlayerPrefs.SetInt("collectablePart3", System.Convert.ToInt32(gameState.collectablePart3));
		PlayerPrefs.SetInt("collectablePart4", System.Convert.ToInt32(gameState.collectablePart4));
		PlayerPrefs.SetInt("collectablePart5", System.Convert.ToInt32(gameState.collectablePart5));
		PlayerPrefs.SetInt("collectablePart6", System.Convert.ToInt32(gameState.collectablePart6));
		PlayerPrefs.SetInt("collectableHomework1", System.Convert.ToInt32(gameState.collectableHomework1));
		PlayerPrefs.SetInt("collectableHomework2", System.Convert.ToInt32(gameState.collectableHomework2));
		PlayerPrefs.SetInt("collectableHomework3", System.Convert.ToInt32(gameState.collectableHomework3));
		PlayerPrefs.SetInt("collectableHomework4", System.Convert.ToInt32(gameState.collectableHomework4));
		PlayerPrefs.SetInt("collectableHomework5", System.Convert.ToInt32(gameState.collectableHomework5));
		PlayerPrefs.SetInt("collectableHomework6", System.Convert.ToInt32(gameState.collectableHomework6));
		PlayerPrefs.SetInt("minigamePinball", System.Convert.ToInt32(gameState.minigamePinball));
		PlayerPrefs.SetInt("minigameAiNoCorridor", System.Convert.ToInt32(gameState.minigameAiNoCorridor));
		PlayerPrefs.SetInt("minigameRapBattle", System.Convert.ToInt32(gameState.minigameRapBattle));
		PlayerPrefs.SetInt("minigameSurfNTurf", System.Convert.ToInt32(gameState.minigameSurfNTurf));

		// PlayerPrefs.Save writes the values to disk now rather than waiting for the application
		// to quit.
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Gets the state of the game.
	/// </summary>
	public void GetGameState() 
	{
		// GetInt returns 0 for a missing key, so on a first run, with nothing saved, every flag
		// loads as false.
		int ct = PlayerPrefs.GetInt("collectableTulip");
		int cr = PlayerPrefs.GetInt("collectableRope");
		int cm = PlayerPrefs.GetInt("collectableMirror");
		int cw = PlayerPrefs.GetInt("collectableWhoopie");
		int ci = PlayerPrefs.GetInt("collectableInquisitor");
		int cq = PlayerPrefs.GetInt("collectableQueen");
		int c1 = PlayerPrefs.GetInt("collectablePart1");
		int c2 = PlayerPrefs.GetInt("collectablePart2");
		int c3 = PlayerPrefs.GetInt("collectablePart3");
		int c4 = PlayerPrefs.GetInt("collectablePart4");
		int c5 = PlayerPrefs.GetInt("collectablePart5");
		int c6 = PlayerPrefs.GetInt("collectablePart6");
		int h1 = PlayerPrefs.GetInt("collectableHomework1");
		int h2 = PlayerPrefs.GetInt("collectableHomework2");
		int h3 = PlayerPrefs.GetInt("collectableHomework3");
		int h4 = PlayerPrefs.GetInt("collectableHomework4");
		int h5 = PlayerPrefs.GetInt("collectableHomework5");
		int h6 = PlayerPrefs.GetInt("collectableHomework6");
		int mgp = PlayerPrefs.GetInt("minigamePinball");
		int mgc = PlayerPrefs.GetInt("minigameAiNoCorridor");
		int mgr = PlayerPrefs.GetInt("minigameRapBattle");
		int mgb = PlayerPrefs.GetInt("minigameSurfNTurf");
		
		// A fresh GameState is built each time rather than the existing object being updated in
		// place.
		this.gameState = new GameState();
		// Convert.ToBoolean treats any nonzero int as true, so a stored 2 would still read as
		// collected; only 0 reads as false.
		this.gameState.collectableTulip = System.Convert.ToBoolean(ct);
		this.gameState.collectableRope = System.Convert.ToBoolean(cr);
		this.gameState.collectableMirror = System.Convert.ToBoolean(cm);
		this.gameState.collectableWhoopie = System.Convert.ToBoolean(cw);
		this.gameState.collectableInquisitor = System.Convert.ToBoolean(ci);
		this.gameState.collectableQueen = System.Convert.ToBoolean(cq);
		this.gameState.collectablePart1 = System.Convert.ToBoolean(c1);
		this.gameState.collectablePart2 = System.Convert.ToBoolean(c2);
		this.gameState.collectablePart3 = System.Convert.ToBoolean(c3);
		this.gameState.collectablePart4 = System.Convert.ToBoolean(c4);
		this.gameState.collectablePart5 = System.Convert.ToBoolean(c5);
		this.gameState.collectablePart6 = System.Convert.ToBoolean(c6);
		this.gameState.collectableHomework1 = System.Convert.ToBoolean(h1);
		this.gameState.collectableHomework2 = System.Convert.ToBoolean(h2);
		this.gameState.collectableHomework3 = System.Convert.ToBoolean(h3);
		this.gameState.collectableHomework4 = System.Convert.ToBoolean(h4);
		this.gameState.collectableHomework5 = System.Convert.ToBoolean(h5);
		this.gameState.collectableHomework6 = System.Convert.ToBoolean(h6);
		this.gameState.minigamePinball = System.Convert.ToBoolean(mgp);
		this.gameState.minigameAiNoCorridor = System.Convert.ToBoolean(mgc);
		this.gameState.minigameRapBattle = System.Convert.ToBoolean(mgr);
		this.gameState.minigameSurfNTurf = System.Convert.ToBoolean(mgb);		
	}
	
	/// <summary>
	/// Raises the level was loaded event.
	/// </summary>
	/// <param name='level'>Level.</param>
	void OnLevelWasLoaded(int level) {
		// The overload that receives the level index does the same reload from PlayerPrefs.
		SetupReferences();
	}
}
