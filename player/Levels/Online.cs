// The online account's objects in the UI set kept across levels: the service centre, the page bridge, the sign-in prompt, the achievements screen and the debug panels.
using System.Xml;
using LORVETIX;
using SELTADEX;
using UnityEngine;
using ZALMENIA;

public static partial class Levels
{
	// Called by UISet() with the root of the UI kit's set kept across levels.
	static void Online(GameObject ui)
	{
		// The service knows the same achievements as the game's bundled list.
		if (GamesGrid.Catalogue.Count == 0)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(((TextAsset)Resources.Load("Data/LORVETIX/LORVETIX_achievements")).text);
			foreach (XmlNode a in doc.GetElementsByTagName("achievement"))
				GamesGrid.AddAchievement(a["unlockableId"].InnerText, a["title"].InnerText, a["description"].InnerText);
		}
		System.Func<string, GameObject, GameObject> button = (name, parent) => { GameObject b = Make(name, parent); b.AddComponent<tk2dUIItem>(); return b; };

		Make("LORVETIX_Center", ui).AddComponent<LORVETIX_Center>();
		Make("JSInterface", ui).AddComponent<JSInterface>();
		Make("UI_GC_Debugger", ui).AddComponent<UI_GC_Debugger>().bDrawTests = false;
		Make("LorvetixShell", ui).AddComponent<LorvetixShell>();

		// The sign-in prompt (shown on UI_SIGN_IN_CTA_SHOW): sign in and register open the service's sign-in page; continue and close hide it.
		GameObject signIn = Make("SignInScreen", ui), prompt = Make("SignInPrompt", signIn);
		button("SignInBtn", prompt).AddComponent<UISignInBtn>();
		button("RegisterBtn", prompt).AddComponent<UIRegisterBtn>();
		button("SignInContinue", prompt).AddComponent<UISignInScreenContinueBtn>();
		button("SignInClose", prompt).AddComponent<UISignInScreenCloseBtn>();
		prompt.SetActive(false);
		signIn.AddComponent<UISignInScreen>().tSignInScreen = prompt.transform;

		// The achievements screen (one of the main menu's screens): an entry per achievement in two scrolled columns.
		GameObject entry = Engine.Prefab("Achievement", g =>
		{
			UIAchievementObject o = g.AddComponent<UIAchievementObject>();
			(o.titleText = Make("Title", g)).AddComponent<tk2dTextMesh>();
			(o.descriptionText = Make("Description", g)).AddComponent<tk2dTextMesh>();
			o.badgeSprite = Make("Badge", g).AddComponent<tk2dClippedSprite>();
		});
		GameObject screen = Make("AchievementsScreen", ui), list = Make("AchievementsList", screen);
		list.AddComponent<UIAchievementScroll>();
		UIAchievementsScreen s = screen.AddComponent<UIAchievementsScreen>();
		s.screenType = EnumUIScreen.eAchievements;
		s.achievementPrefab = entry;
		s.leftContainer = Make("Left", list);
		s.rightContainer = Make("Right", list);
		button("AchievementsUp", screen).AddComponent<UIBtnAchievementsUp>();
		button("AchievementsDown", screen).AddComponent<UIBtnAchievementsDown>();
		button("AchievementsBack", screen).AddComponent<UIBtnHideAchievements>();
		screen.SetActive(false);
	}
}
