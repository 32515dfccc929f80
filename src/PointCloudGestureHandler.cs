/*
 * Reacts to recognised point-cloud gestures by exact template name. Some names load the
 * MinigameSelect scene, some make a MinigameCheatWin in the scene call DoCheatWin, and "C" opens
 * the school scene manager's cheat menu.
 */
using UnityEngine;

public class PointCloudGestureHandler : MonoBehaviour 
{
	void Start () 
	{	
	}
	
	void Update() 
	{
	}

	void OnCustomGesture(PointCloudGesture gesture)
	{
		// wanky debug message
		Debug.Log("Recognized custom gesture: " + gesture.RecognizedTemplate.name + ", match score: " + gesture.MatchScore 
		          + ", match distance: "+gesture.MatchDistance);

		// Minigame Skip
		if(gesture.RecognizedTemplate.name == "Q" 
		   || gesture.RecognizedTemplate.name == "Q2" 
		   || gesture.RecognizedTemplate.name == "Q3")
		{
			Application.LoadLevel("MinigameSelect");
		}

		// minigame win
		if(gesture.RecognizedTemplate.name == "W" || gesture.RecognizedTemplate.name == "W2")
		{
			// FindObjectOfType gives null when no MinigameCheatWin is loaded, so the win gestures
			// then do nothing.
			MinigameCheatWin minigame = FindObjectOfType(typeof(MinigameCheatWin)) as MinigameCheatWin;
			if(minigame != null)
			{
				minigame.DoCheatWin();
			}
		}

		// open cheat menu
		if(gesture.RecognizedTemplate.name == "C")
		{
			Singleton<SchoolSceneManager>.Instance.cheatMenuController.OpenCheatMenu();
		}
	}
}
