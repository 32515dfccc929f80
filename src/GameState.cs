using UnityEngine;

/// <summary>
/// Plain flags for collectables and finished minigames; GameStateManager loads and saves them
/// through PlayerPrefs.
/// </summary>
public class GameState {
	
	/// <summary>
	/// State of collectable: Beckys tulip
	/// </summary>
	public bool collectableTulip;
	
	/// <summary>
	/// State of collectable: Beckys jump rope
	/// </summary>
	public bool collectableRope;
	
	/// <summary>
	/// State of collectable: Beckys make up mirror
	/// </summary>
	public bool collectableMirror;
	
	/// <summary>
	/// State of collectable: Beckys whoopie cushion
	/// </summary>
	public bool collectableWhoopie;
	
	
	/// <summary>
	/// State of collectable: The inquisitor nun's notebook
	/// </summary>
	public bool collectableInquisitor;
	
	/// <summary>
	/// State of collectable: The queen's crown
	/// </summary>
	public bool collectableQueen;


	/// <summary>
	/// State of collectable: Part of mum's time capsule
	/// </summary>
	public bool collectablePart1;
	
	/// <summary>
	/// State of collectable: Part of mum's time capsule
	/// </summary>
	public bool collectablePart2;
	
	/// <summary>
	/// State of collectable: Part of mum's time capsule
	/// </summary>
	public bool collectablePart3;
	
	/// <summary>
	/// State of collectable: Part of mum's time capsule
	/// </summary>
	public bool collectablePart4;
	
	/// <summary>
	/// State of collectable: Part of mum's time capsule
	/// </summary>
	public bool collectablePart5;
	
	/// <summary>
	/// State of collectable: Part of mum's time capsule
	/// </summary>
	public bool collectablePart6;

	
	
	/// <summary>
	/// State of collectable: Beckys homework folder
	/// </summary>
	public bool collectableHomework1;
	
	/// <summary>
	/// State of collectable: Beckys homework folder
	/// </summary>
	public bool collectableHomework2;
	
	/// <summary>
	/// State of collectable: Beckys homework folder
	/// </summary>
	public bool collectableHomework3;
	
	/// <summary>
	/// State of collectable: Beckys homework folder
	/// </summary>
	public bool collectableHomework4;
	
	/// <summary>
	/// State of collectable: Beckys homework folder
	/// </summary>
	public bool collectableHomework5;
	
	/// <summary>
	/// State of collectable: Beckys homework folder
	/// </summary>
	public bool collectableHomework6;
	

	/// <summary>
	/// State of minigame complete
	/// </summary>
	public bool minigamePinball;

	/// <summary>
	/// State of minigame complete
	/// </summary>
	public bool minigameAiNoCorridor;

	/// <summary>
	/// State of minigame complete
	/// </summary>
	public bool minigameRapBattle;

	/// <summary>
	/// State of minigame complete
	/// </summary>
	public bool minigameSurfNTurf;

	
	public GameState() {
	}

	/// <summary>
	/// Counts the six prank items, from 0 to 6.
	/// </summary>
	public int GetTotalPranksCollected() {
		int result = 0;		
		if (this.collectableTulip == true) result++;
		if (this.collectableRope == true) result++;
		if (this.collectableMirror == true) result++;
		if (this.collectableWhoopie == true) result++;
		if (this.collectableInquisitor == true) result++;
		if (this.collectableQueen == true) result++;
		return result;
	}
	
	/// <summary>
	/// Counts the six time capsule parts, from 0 to 6.
	/// </summary>
	public int GetTotalPartsCollected() {
		int result = 0;		
		if (this.collectablePart1 == true) result++;
		if (this.collectablePart2 == true) result++;
		if (this.collectablePart3 == true) result++;
		if (this.collectablePart4 == true) result++;
		if (this.collectablePart5 == true) result++;
		if (this.collectablePart6 == true) result++;		
		return result;
	}
	
	/// <summary>
	/// Counts the six homework folders, from 0 to 6.
	/// </summary>
	public int GetTotalHomeworkCollected() {
		int result = 0;		
		if (this.collectableHomework1 == true) result++;
		if (this.collectableHomework2 == true) result++;
		if (this.collectableHomework3 == true) result++;
		if (this.collectableHomework4 == true) result++;
		if (this.collectableHomework5 == true) result++;
		if (this.collectableHomework6 == true) result++;		
		return result;
	}
}
