using UnityEngine;
using System.Collections;

namespace SELTADEX
{
	public class UILoadingScreen : MonoBehaviour
	{
		public tk2dSlicedSprite loadingBar;             // The transparent loading bar at the bottom of the level.
		public tk2dTextMesh percentage;                 // Keep track of the text mesh of the percentage number, so we can update it on the UI.
		public GameObject gLoadingScreen;               // The loading screen itself.

        public GameObject gBeckyBlitz;
        public GameObject gStandAlone;

		AsyncOperation async;
        private void OnEnable()
        {
			// Add the message so that it can be broadcasted anywhere in the game.
			Messenger<string>.AddListener( Events.SHOW_LOADING_SCREEN, ShowLoadingScreen );

            // On every enable, gBeckyBlitz is shown and gStandAlone is hidden.
            gBeckyBlitz.SetActive(true);
            gStandAlone.SetActive(false);
        }

        // Whenever these items 'break' (enter setting, screen swap, etc.) it will be removed from the Messenger class and no longer processed
        private void OnDisable()
        {
			// Remove the message.
            Messenger<string>.RemoveListener( Events.SHOW_LOADING_SCREEN, ShowLoadingScreen );
        }
		
		void ShowLoadingScreen( string sLevelName )
		{
			// Requests made while the screen is already active are ignored, so a second load is
			// never started.
			if( gLoadingScreen.activeSelf == false )
			{
				gLoadingScreen.SetActive(true);
				
				// Start down the asynchronous loading to get the correct level loaded, this will also do the UI updates.
				StartCoroutine(DoLoadLevel(sLevelName));
			}
		}
		
		// Loop through the async level loading, check for the changes in the UI.
		private IEnumerator DoLoadLevel(string level)
		{
			async = Application.LoadLevelAsync(level);
		    // Holding activation back keeps progress at 0.9 and isDone false until ActivateScene,
		    // which leaves time for the bar and the pause before the switch.
		    async.allowSceneActivation = false;
		    while(!async.isDone)
		    {					
				// 1128.6 is the full bar width. For example, progress 0.5 gives a width of 564.3.
				loadingBar.dimensions = new Vector2(async.progress * 1128.6f, loadingBar.dimensions.y);
				// Shows at least two digits. For example, 0.05 shows "05%" and 0.9 shows "90%".
				percentage.text = string.Format("{0:00}%",async.progress * 100);
				if (async.progress >= 0.9f)
				{
					// Waits in real time because Time.timeScale may be zero here, and a scaled
					// wait would never finish.
					yield return StartCoroutine(WaitForRealSeconds(0.2f));
					
					ActivateScene();
				}
				yield return 0;
		    }
		}

	    /// <summary>
	    /// Polls realtimeSinceStartup every frame, so Time.timeScale has no effect on the wait.
	    /// </summary>
	    public static IEnumerator WaitForRealSeconds(float time)
	    {
	        var start = Time.realtimeSinceStartup;
	        while (Time.realtimeSinceStartup < start + time)
	        {
	            yield return null;
	        }
	    }
		
	    public void ActivateScene()
	    {
			// we need to make sure that the loading bar is at the end even if the progress doesn't cover 100% of it, we don't need the
			// user to see that bar not looking filled enough :)
			loadingBar.dimensions = new Vector2(1128.6f, loadingBar.dimensions.y);
			
	        async.allowSceneActivation = true;
			
			// Resets the time scale so the new scene does not start frozen if the game was paused.
			Time.timeScale = 1;
	    }
	}
}
