/*
 * Slides an advert panel in for a chosen mini-game and out again, driven by messenger events.
 * UI_SHOW_ADVERT carries the mini-game; the matching graphic is turned on and the other three are
 * turned off before the panel tweens to the origin. UI_CLOSE_ADVERT tweens it out to x 1000. The
 * listeners exist only while this component is enabled.
 */
using SELTADEX;using UnityEngine;
namespace SELTADEX
{
public class UIAdvertScreen : MonoBehaviour {

	public GameObject gBecky;
	public GameObject gWhizzer;
	public GameObject gRap;
	public GameObject gRide;

	//================================================================================================
	void OnEnable()
	{
		Messenger<EnumMiniGames>.AddListener (Events.UI_SHOW_ADVERT, ShowAdvert);
		Messenger.AddListener (Events.UI_CLOSE_ADVERT, HideAdvert);
	}
	
	//================================================================================================
	void OnDisable()
	{
		Messenger<EnumMiniGames>.RemoveListener (Events.UI_SHOW_ADVERT, ShowAdvert);
		Messenger.RemoveListener (Events.UI_CLOSE_ADVERT, HideAdvert);
	}

	//================================================================================================
	private void ShowAdvert (EnumMiniGames eMiniGame)
	{
		// A mini-game not listed here leaves the four graphics as they were, but the panel still
		// slides in.
		switch (eMiniGame) {

		case EnumMiniGames.eBeckysBlitz:
			gRide.SetActive (false);
			gRap.SetActive (false);
			gWhizzer.SetActive (false);
			gBecky.SetActive (true);
				break;

		case EnumMiniGames.ePinballWhizzer:
			gRide.SetActive (false);
			gRap.SetActive (false);
			gWhizzer.SetActive (true);
			gBecky.SetActive (false);
				break;

		case EnumMiniGames.eRapBattle:
			gRide.SetActive (false);
			gRap.SetActive (true);
			gWhizzer.SetActive (false);
			gBecky.SetActive (false);
				break;

		case EnumMiniGames.eRideLikeTheWind:
			gRide.SetActive (true);
			gRap.SetActive (false);
			gWhizzer.SetActive (false);
			gBecky.SetActive (false);
				break;
		}
		// This is a half-second tween. The shown and hidden targets differ only in x (0 against
		// 1000), and z stays at -228.4603 in both.
		Holoville.HOTween.HOTween.To (transform, 0.5f, "localPosition", new Vector3(0, 0, -228.4603f));
	}

	//================================================================================================
	private void HideAdvert ()
	{
		Holoville.HOTween.HOTween.To (transform, 0.5f, "localPosition", new Vector3(1000, 0, -228.4603f));
	}
	
	
}
}
