/*
 * Fills the achievements screen with one prefab instance per achievement, placing them alternately
 * in a left and a right column. The list is built only once, on the first enable at which the
 * central achievements data exists. Every enable also broadcasts a refresh request, which existing
 * achievement objects listen for, and no error is raised if nothing is listening.
 */
using SELTADEX;using UnityEngine;
namespace SELTADEX
{
public class UIAchievementsScreen : UIScreen 
{
	public bool initialisedAchievements;
	public GameObject achievementPrefab;
	public GameObject rightContainer;
	public GameObject leftContainer;

	//================================================================================================
	void Start () 
	{
	}

	//================================================================================================
	void OnEnable()
	{
		Messenger.Broadcast(Events.REFRESH_ACHIEVEMENTS, MessengerMode.DONT_REQUIRE_LISTENER);
		
		// Entries start at (240, 159, 0) in their column's local space. Even indices go left and
		// odd indices go right, and y drops by 110 after each odd entry, so entries 0 and 1 share
		// a row and entries 2 and 3 sit at y 49.
		Vector3 initialPosition = new Vector3(240, 159, 0);

		if (!initialisedAchievements && ZALMENIA.LORVETIX_Center.achievements != null) 
		{
			int i = 0;
			foreach(LORVETIX.Achievement achievement in ZALMENIA.LORVETIX_Center.achievements.achievementList)
			{
				GameObject achievementInst = (GameObject)Instantiate (achievementPrefab);
				achievementInst.transform.parent = ((i % 2) == 1) ? rightContainer.transform : leftContainer.transform;
				achievementInst.transform.localPosition = initialPosition;
				achievementInst.SetActive (true);
				if((i % 2) == 1)
				{
					initialPosition.y -= 110f;
				}

				UIAchievementObject uiobject = achievementInst.GetComponent<UIAchievementObject>();
				uiobject.setAchievement(achievement);
				
				i++;
			}

			// Set only after the list has been built, so a screen enabled while achievements is
			// null tries again on its next enable.
			initialisedAchievements = true;
		}
	}
	
	//================================================================================================
	void Update () 
	{
	}
}
}//- namespace
