using UnityEngine;

public class GlobalQuit : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
			// Q returns to the minigame selection scene.
			if(Input.GetKeyDown(KeyCode.Q)){
				Time.timeScale = 1f;
				Application.LoadLevel("MinigameSelect");
			}
	}
}
