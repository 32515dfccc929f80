// The online account: sign-in and sync with the games service (J11), achievements (J12), the page bridge (J13), the debug panels (J9).
using System;
using System.Linq;
using Xunit;

public class OnlineTests
{
	const string OpenPrompt = "key G; gui \"LORVETIX : not signed in\"; wait 1; ";


	/// <summary>
	/// Counts lines containing the needle, not occurrences: two on one line count once.
	/// </summary>
	static int Count(string output, string needle) { return output.Split('\n').Count(l => l.Contains(needle)); }

	[Fact]
	public void SignInWithDataOnTheServiceConnectsInOrderAndAppliesIt()
	{
		// Account u2 already holds cloud data and scores. Whoopie is raised locally to 10 before
		// sign-in, and frames 12 leaves room for the service's replies.
		string o = Play.Run("MainMenu", "service u2 gameData hasLORVETIXData=yes,unlockedePinballWhizzer=True,prank_eRope=True,time_eVitalGizmo=True,option_eMusicFX=False; "
			+ "service u2 scores highscore_Pinball=420,highscore_Whoopie=5; key G; gui \"Score for WHOOPIE =0\"; gui \"Set Score for highscore_Whoopie to :10\"; key G; "
			+ "wait 1; click BtnSettings; wait 1; click SettingsSignIn; wait 1; click SignInBtn; signin u2 Bob; frames 12; "
			+ "click SignInContinue; wait 1; active SignInPrompt; active Dim; prefs; level MainMenu; frames 2");
		// Merged prefs: Pinball takes the service's 420, and Whoopie keeps the local 10 over the
		// service's 5. Booleans are stored as 1 or 0. After a reload the Pinball tile is unlocked.
		Play.InOrder(o, "GamesGrid: sign-in page opened", "foundLORVETIXData = true",
			"[GC_achievements] Status changed to : connected", "[GC_Score] Status changed to : connected",
			"GC_Data.getGameDataSuccessHandler", "[GC_Data] Status changed to : connected",
			"SignInPrompt is hidden", "Dim is hidden", "pref highscore_Pinball = 420", "pref highscore_Whoopie = 10", "pref option_eMusicFX = 0", "pref prank_eRope = 1", "pref time_eVitalGizmo = 1", "pref unlockedePinballWhizzer = 1",
			"level MainMenu loaded", "hide Menu/Main/TilePinballWhizzer/Locked");
		Assert.DoesNotContain("Exception", o);
	}

	[Fact]
	public void SignInWithoutDataUploadsLocalProgressInOrder()
	{
		// The debug button labeled with the flag's False state is pressed before sign-in, and the
		// first upload must carry the flag as True. Register and then sign-in must open the page
		// only once.
		string o = Play.Run("MainMenu", "key G; gui \"time_eLockingThingy : False\"; gui \"LORVETIX : not signed in\"; wait 1; "
			+ "click RegisterBtn; signin u1 Alice; frames 12; click SignInBtn; frames 2; service u1");
		Play.InOrder(o, "GamesGrid: sign-in page opened", "foundLORVETIXData = false",
			"[GC_Data] Status changed to : first upload", "[GC_Data] Status changed to : connected",
			"[GC_achievements] Status changed to : first upload", "[GC_achievements] Status changed to : connected",
			"[GC_Score] Status changed to : connected", "Score service successfully passed first upload", "service u1 gameData: hasLORVETIXData=yes");
		Assert.Contains("time_eLockingThingy=True", o);
		Assert.Equal(1, Count(o, "sign-in page opened"));
		Assert.DoesNotContain("Exception", o);
	}

	[Fact]
	public void AchievementProgressReachesHundredShowsTheBannerAndTheScreen()
	{
		// Each press raises progress by 25. Prefs are printed at 50 and again at 100, and the 6 s
		// wait lets the banner hide before the achievements screen opens.
		string o = Play.Run("MainMenu", "key G; gui \"Original Prankster -- 0%\"; gui \"Original Prankster -- 25%\"; prefs; "
			+ "gui \"Original Prankster -- 50%\"; gui \"Original Prankster -- 75%\"; prefs; wait 6; key G; "
			+ "click Achievements; wait 1; sprite Left/Achievement(Clone)/Badge");
		Play.InOrder(o, "pref 2737_progress = 50", "Text: Original Prankster", "show UI/Achievement/Banner", "pref 2737_progress = 100",
			"hide UI/Achievement/Banner", "Refresh badge for Original Prankster", "sprite Left/Achievement(Clone)/Badge: 2737 clip 1");
		// The screen must list 36 achievement titles.
		Assert.Equal(36, Count(o, "/Title: "));
		Assert.Contains("/Description: Earn the Cheats Prosper badge.", o);
		Assert.DoesNotContain("Exception", o);
	}

	[Fact]
	public void AchievementProgressSignedInGoesToTheService()
	{
		// Signed in first, one press sends 25% to the service, and the service's list then holds
		// it.
		string o = Play.Run("MainMenu", "signin u4 Dee; frames 12; key G; gui \"Time Lord -- 0%\"; frames 4; achievements u4");
		Play.InOrder(o, "Try to update progress for achievement : 2741 to : 25%", "[GC_Achievements] : refreshAchievementsList", "2741=25,");
		Assert.DoesNotContain("Exception", o);
	}

	[Fact]
	public void PageReplyRunsItsHandlerOnceAndAnErrorDropsIt()
	{
		// Starts with no level. Each jscall takes the next key: JSCall1 and then JSCall2. A second
		// reply to JSCall1 and a reply to the unknown JSCall9 run no handler. The error on JSCall2
		// drops it, so its later success reply is ignored.
		string o = Play.Run(null, "send JSInterface Init; jscall JSInterface getHighscore game=Pinball; "
			+ "reply JSInterface JSCallback {\"key\":\"JSCall1\",\"score\":\"420\"}; reply JSInterface JSCallback {\"key\":\"JSCall1\"}; "
			+ "reply JSInterface JSCallback {\"key\":\"JSCall9\"}; jscall JSInterface getFriends; reply JSInterface JSCallbackError JSCall2; reply JSInterface JSCallback {\"key\":\"JSCall2\"}");
		Play.InOrder(o, "page: script injected", "page: lorvetixUnityCall(getHighscore, {\"game\":\"Pinball\"}, JSCall1)",
			"jscall getHighscore answered: {\"key\":\"JSCall1\",\"score\":\"420\"}", "page: lorvetixUnityCall(getFriends, null, JSCall2)",
			"Callback error for call with key: JSCall2");
		Assert.Equal(1, Count(o, "jscall getHighscore answered"));
		Assert.Equal(0, Count(o, "jscall getFriends answered"));
		Assert.DoesNotContain("Exception", o);
	}

	[Fact]
	public void DebugPanelsDriveTheServiceAndAHighScoreIsOnlyRaised()
	{
		// Get Achievements is pressed before sign-in and reports an error. Setting Pinball to 20
		// and then 10 leaves 20 both in prefs and on the service.
		string o = Play.Run("MainMenu", "gui \"Get Achievements\"; frames 2; signin u3 Cara; frames 12; gui \"Set Data\"; frames 2; gui \"Get Data\"; frames 2; "
			+ "key G; gui \"Set Score for highscore_Pinball to :20\"; frames 2; gui \"Set Score for highscore_Pinball to :10\"; frames 2; prefs; service u3");
		Play.InOrder(o, "Retrieving achievements...", "Error.", "Found private data containing 'priv_data", "pref highscore_Pinball = 20", "service u3 scores: highscore_Pinball=20");
		Assert.DoesNotContain("Exception", o);
	}
}
