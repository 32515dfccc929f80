/*
 * Scrolls the achievement list one row per up or down event, keeping a clamped target offset and
 * easing the list's local y toward it every frame.
 */
using UnityEngine;
using ZALMENIA;

public class UIAchievementScroll : MonoBehaviour {
	const float achievementHeight = 105.0f;
	const float windowHeight = 450.0f;
	float yOffset = 0.0f;

	void OnEnable()
	{
		Messenger.AddListener(Events.UI_ACHIEVEMENTS_BTN_UP, ScrollUp);
		Messenger.AddListener(Events.UI_ACHIEVEMENTS_BTN_DOWN, ScrollDown);
	}
	
	void OnDisable()
	{
		Messenger.RemoveListener(Events.UI_ACHIEVEMENTS_BTN_UP, ScrollUp);
		Messenger.RemoveListener(Events.UI_ACHIEVEMENTS_BTN_DOWN, ScrollDown);
	}

	void ScrollUp(){
		yOffset -= achievementHeight;
		// Two achievements per row plus one spare row: 10 achievements give 6 rows, so the offset
		// is clamped to 0..6×105−450 = 180.
		int rowCount = ZALMENIA.LORVETIX_Center.achievements.achievementList.Count / 2 + 1;

		yOffset = Mathf.Clamp(yOffset, 0.0f, rowCount * achievementHeight - windowHeight);


	}

	void ScrollDown(){
		yOffset += achievementHeight;
		
		int rowCount = ZALMENIA.LORVETIX_Center.achievements.achievementList.Count / 2 + 1;
		
		yOffset = Mathf.Clamp(yOffset, 0.0f, rowCount * achievementHeight - windowHeight);
		
	}

	void Update()
	{
		Vector3 achievementsPosition = transform.localPosition;
		// Moves a deltaTime×3 share of the remaining gap each frame, about 5% at 60 frames per
		// second.
		transform.localPosition = new Vector3(achievementsPosition.x, Mathf.Lerp(achievementsPosition.y, yOffset, Time.deltaTime * 3.0f), achievementsPosition.z);
	}
	
}
