using UnityEngine;

public class GlobalPause : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}


	bool isPaused = false;
	// Update is called once per frame
	void Update () {
			// P toggles timeScale between 0 and 1. Anything scaled by time freezes while paused,
			// but Update keeps running, so the key can unpause.
			if(Input.GetKeyDown(KeyCode.P)){
				if(isPaused == true){
					Time.timeScale = 1f;
					isPaused = false;
				}else{
					Time.timeScale = 0f;
					isPaused = true;
				}
			}
	}
}
