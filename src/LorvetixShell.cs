using UnityEngine;
using System.Collections.Generic;
using LORVETIX;

/// <summary>
/// Test panel for the games service: OnGUI redraws every button each frame and each button fires
/// one request, logging the result.
/// </summary>
public class LorvetixShell : MonoBehaviour {
	private LORVETIXAchievementsHandler getUnlockablesSuccessHandler;
	private LORVETIXAchievementsHandler getAchievementsSuccessHandler;
	private LORVETIXDataCompleteHandler getDataSuccessHandler;
	private LORVETIXCompleteHandler signInCallback;
	private LORVETIXCompleteHandler successHandler;
	private LORVETIXCompleteHandler errorHandler;
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start() {
		// Handlers must exist before the sign-in listener is registered, or it would be given a
		// null callback.
		createHandlers();
		initAuthentication();
	}
	
	/// <summary>
	/// Implementation for OnGUI.
	/// </summary>
	void OnGUI() {
		// Each call draws a 150x30 button at the given x,y; columns start at x 10, 170, 330 and
		// 490.
		checkSignIn(10,10);
		
		// Achievements
		getUnlockables(170,10);
		setAchievement(170,50);
		getAchievements(170, 90);
		
		// Analytics
		fireIstatsEvent(330,10);
		
		// Data:
		setData(490, 10);
		getData(490,50);
	}

	/// <summary>
	/// Creates the handlers.
	/// </summary>
	private void createHandlers() {
		signInCallback = delegate {
			// Runs whenever the sign-in listener fires, reading the current user details at that
			// moment.
			displayUserInfo(GamesGrid.userDetails.GetUserId(), GamesGrid.userDetails.GetDisplayName(), GamesGrid.userDetails.IsUserSignedIn(), GamesGrid.userDetails.IsUserAuth());
		};
		
		getDataSuccessHandler = delegate(Dictionary<string,object> data) {
			string logmsg = "Data retrieved.\n";
			// Both keys are the ones setData writes; data stored by anything else is reported as
			// missing rather than cast.
			if(data.ContainsKey("private") && data.ContainsKey("foo")) {
				string privStr = (string)data["private"];
				string fooStr = (string)data["foo"];
				logmsg += "Found private data containing '" + privStr + "' and '" + fooStr + "'";
			} else {
				logmsg += "Did not find expected data.";
			}
			logMsg(logmsg);
		};
		
		getUnlockablesSuccessHandler = delegate(object list) {
			// The service passes the list as object; the cast throws if anything other than a
			// List<Unlockable> arrives.
			List<Unlockable> result = (List<Unlockable>)list;
			string logmsg = "Found " + result.Count + " unlockable(s):\n";
			foreach (Unlockable unlock in result)
			{
				logmsg += unlock.description + "\n";
			}
			logMsg(logmsg);
		};
		
		getAchievementsSuccessHandler = delegate(object list) {
			// Same cast rule as above, for List<Achievement>.
			List<Achievement> result = (List<Achievement>)list;
			string logmsg = "Found " + result.Count + " achievement(s):\n";
			foreach (Achievement ach in result)
			{
				logmsg += ach.description + " has a progress of " + ach.progress + ". Is it unlocked? " + ach.unlocked + "\n";
			}
			logMsg(logmsg);
		};
		
		successHandler = delegate() { logMsg("Success!"); };
		
		errorHandler = delegate() {	logMsg("Error."); };
	}
	
	/// <summary>
	/// Inits the authentication.
	/// </summary>
	private void initAuthentication() {
		GamesGrid.userDetails.InitSignInListener(signInCallback);
	}
	
	/// <summary>
	/// Check that the user is signed in
	/// </summary>
	private void checkSignIn(int x, int y) {
		
		if (GUI.Button (new Rect (x, y, 150, 30), "Check Sign-in")) {
			logMsg("Checking if user is signed in...");
			bool isSignedIn = GamesGrid.userDetails.IsUserSignedIn();
			
			// Redirect the player to the sign-in page if we need to.
			// If the sign-in test system is being used then either a dialog will be displayed or the player will be signed in.
			if (!isSignedIn) {
				// Only redirects when not signed in; a signed-in user only gets a log line.
				GamesGrid.userDetails.RedirectToIdentitySignin();
			} else {
				logMsg("User is signed in.");
			}
		}
	}
	
	/// <summary>
	/// Get the unlockable metadata for the game.
	/// </summary>
	private void getUnlockables(int x, int y) {
		

		if (GUI.Button (new Rect (x, y, 150, 30), "Get Unlockables")) {
			logMsg("Retrieving unlockables for " + GamesGrid.service.name + "...");
			// Unlockables are the same as achievements but they're secret
			GamesGrid.achievements.GetUnlockables(getUnlockablesSuccessHandler, errorHandler);
		}
	}
	
	/// <summary>
	/// Sets the given achievement's progress to a random number between 1 and 99
	/// </summary>
	private void setAchievement(int x, int y) {
		

		if (GUI.Button (new Rect (x, y, 150, 30), "Set Ach. Progress")) {
			string achievementId = ZALMENIA.GC_Achievements.ACH_Survivalist_Bronze;
			// The int overload of Range excludes the upper bound, so progress is a whole number
			// from 1 to 98.
			float progress = UnityEngine.Random.Range(1,99);
			logMsg("Setting progress of " + achievementId + " to " + progress + "...");
			GamesGrid.achievements.SetAchievement(successHandler, errorHandler, achievementId, progress, false);
		}
	}
	
	/// <summary>
	/// Get the players achievements metadata for the game.
	/// </summary>
	private void getAchievements(int x, int y) {
		

		if (GUI.Button (new Rect (x, y, 150, 30), "Get Achievements")) {
			logMsg("Retrieving achievements...");
			// An empty string is passed as the last argument.
			GamesGrid.achievements.GetAchievements(getAchievementsSuccessHandler, errorHandler, string.Empty);
		}
	}
	
	/// <summary>
	/// Fires the istats event.
	/// </summary>
	private void fireIstatsEvent(int x, int y) {
		

		if (GUI.Button (new Rect (x,y,150,30),"Send Statistics")) {
			logMsg("Firing iStats event, a GET to stats.example in the Console signifies success.");
			Dictionary<string, object> options = new Dictionary<string, object> {{"game_score", "10"}, {"game_level", "2"}};
			GamesGrid.iStats.ActionEvent("complete", "level", options);
		}
	}
	
	/// <summary>
	/// Gets the data associated with the current user. Limited to a size of 50KB and will return nothing if no data has been set.
	/// </summary>
	private void getData(int x, int y) {
		

		if (GUI.Button(new Rect(x, y, 150, 30), "Get Data")) {
			logMsg("Retrieving user data...");
			// permission: "public" or "private"
			// can only access data owned by your app, or data for which the user has explicitly granted permission to open-id someone.key values are the namespace of the collection, and the key to retrieve the content from.
			GamesGrid.dataModule.GetData(getDataSuccessHandler, errorHandler, "private", "config");
		}
	}
	
	/// <summary>
	/// Sets the data associated with the current user. Limited to a size of 50KB
	/// </summary>
	private void setData(int x, int y) {
		

		if (GUI.Button(new Rect(x, y, 150, 30), "Set Data")) {
			// Same int Range as above: 1 to 98. The same number goes into both values so a later
			// get can be matched to this set.
			float rng = UnityEngine.Random.Range(1,99);
			Dictionary<string,object> data = new Dictionary<string,object>{{"private","priv_data " + rng}, {"foo", "bar " + rng}};
			logMsg("Setting user data with '" + data["private"] + "' and '" + data["foo"] + "'...");
			// permission: "public" or "private"
			// can only access data owned by your app, or data for which the user has explicitly granted permission to open-id someone.
			GamesGrid.dataModule.SetData(successHandler, errorHandler, "private", "config", data);
		}
	}
	
	/// <summary>
	/// Displays the user info.
	/// </summary>
	private void displayUserInfo(string id, string name, bool signedIn, bool isAuth) {
		logMsg("User " + name + " (" + id + ") : Signed in? " + signedIn + ". Authenticated? " + isAuth + ".");
	}
	
	/// <summary>
	/// Logs the message to the Unity console, to avoid rewriting if we decide to change the method of logging
	/// </summary>
	/// <param name='msg'>Message.</param>
	private void logMsg (string msg) {
		Debug.Log(msg);
	}
}
