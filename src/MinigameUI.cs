/*
 * Shows or hides the results pane for a minigame round.
 */
using UnityEngine;

public class MinigameUI : MonoBehaviour {
	public GameObject resultsPane;


	void StartNewGame()
	{
		resultsPane.SetActive (false);
	}

	void ShowResultsPane()
	{
		resultsPane.SetActive (true);
	}
}
