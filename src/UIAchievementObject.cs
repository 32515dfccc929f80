/*
 * Displays one achievement: its title, its description and a badge sprite that fills with
 * progress. setAchievement stores the data and updates the texts. Start draws the texts and badge
 * and subscribes to REFRESH_ACHIEVEMENTS; on that event the object fetches fresh data for the same
 * unlockableId and redraws. Every drawing method returns early while no achievement is set.
 */
using SELTADEX;using UnityEngine;

public class UIAchievementObject : MonoBehaviour {
	
	public const int numberOfSections = 20;
	public GameObject titleText;
	public GameObject descriptionText;
	public tk2dClippedSprite badgeSprite;

	public LORVETIX.Achievement achievement;
	
	//================================================================================================
	void Start () {
		updateTexts();
		refreshBadge();
		
		Messenger.AddListener(Events.REFRESH_ACHIEVEMENTS, refreshAchivement);
	}

	//================================================================================================
	void updateTexts()
	{
		if (achievement == null) return;
		titleText.GetComponent<tk2dTextMesh>().text = achievement.title;

		descriptionText.GetComponent<tk2dTextMesh>().text = achievement.description;
	}

	//================================================================================================
	public void refreshBadge()
	{
		if (achievement == null) return;
		
		ZALMENIA.LORVETIX_Center.DebugLog("Refresh badge for " + achievement.title);
		// The sprite is looked up by the achievement's unlockableId within the badge's own sprite
		// collection.
		badgeSprite.SetSprite(badgeSprite.GetSpriteIdByName(achievement.unlockableId));
				
		// An achievement that is unlocked or at 100 progress shows the whole badge in full colour.
		if(achievement.progress == 100 || achievement.unlocked == true)
		{
			badgeSprite.ClipRect = new Rect(0, 0, 1, 1);
			badgeSprite.color = new Color( 1, 1, 1, 1);
		}
		else
		{
			// The clip height is progress/100, so progress 40 shows 0.4 of the badge, dimmed to
			// dark grey at 85% alpha.
			badgeSprite.ClipRect = new Rect(0, 0, 1, (achievement.progress/100f));
			badgeSprite.color = new Color( 0.2f, 0.2f, 0.2f, 0.85f);
		}
	}

	//================================================================================================
	public void refreshAchivement()
	{
		if (achievement == null) return;
		// Replaces the stored reference with the current record from the central achievements
		// store, so changed progress is shown.
		achievement = ZALMENIA.LORVETIX_Center.achievements.achievementWithID(achievement.unlockableId);
		updateTexts();
		refreshBadge();
	}

	//================================================================================================
	public void setAchievement(LORVETIX.Achievement p_ach)
	{
		achievement = p_ach;
		// The badge is not redrawn here; Start or a refresh does that.
		updateTexts();
	}

	//================================================================================================
	void Update () {
	
	}

	//================================================================================================
	void OnDestroy()
	{
		Messenger.RemoveListener(Events.REFRESH_ACHIEVEMENTS, refreshAchivement);
	}
}
