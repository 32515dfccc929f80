/*
 * Shows and hides a single confirmation panel that serves both the quit and restart prompts.
 * SHOW_CONFIRM_SCREEN carries the prompt type; the panel is activated, tweened up to y -242.4, and
 * only the matching sub-screen is turned on. HIDE_CONFIRM_SCREEN tweens it back down to y -950 and
 * deactivates it once that tween ends. Both tweens ignore time scale, so they work during a pause.
 * Each enable also puts the panel back at its hidden position.
 */
using UnityEngine;

namespace SELTADEX
{
public class UIConfirmScreen : MonoBehaviour
{
    /// <summary>
    /// Selects which sub-screen OnShow turns on.
    /// </summary>
    public enum ConfirmScreenType
	{
		eQuitPrompt,
		eRestartPrompt
	}
    public Transform tConfirmScreen;
	public GameObject gQuitScreen;
	public GameObject gRestartScreen;


	//================================================================================================
	void OnEnable()
	{
        Messenger<ConfirmScreenType>.AddListener(Events.SHOW_CONFIRM_SCREEN, OnShow);
        Messenger.AddListener(Events.HIDE_CONFIRM_SCREEN, OnHide);
        // This snaps the panel to the hidden position on every enable without deactivating it.
        tConfirmScreen.localPosition = new Vector3(0, -950f, -53.55f);
	}
	//================================================================================================
    private void OnShow(ConfirmScreenType eType)
    {
		// Killing any running tween first stops an unfinished hide from completing and
		// deactivating the panel just after it has been shown.
		Holoville.HOTween.HOTween.Kill (tConfirmScreen);
		tConfirmScreen.gameObject.SetActive (true);
		Holoville.HOTween.TweenParms tweenParms = new Holoville.HOTween.TweenParms ();
		// The shown position is y -242.4 at z -70; the hidden one is y -950 at z -53.55.
		tweenParms.Prop ("localPosition", new Vector3 (0, -242.4f, -70));
		tweenParms.UpdateType (Holoville.HOTween.UpdateType.TimeScaleIndependentUpdate);
		Holoville.HOTween.HOTween.To (tConfirmScreen, 0.5f, tweenParms);

		switch (eType) {
				case ConfirmScreenType.eQuitPrompt:
						gQuitScreen.SetActive (true);
						gRestartScreen.SetActive (false);
						break;

				case ConfirmScreenType.eRestartPrompt:
						gQuitScreen.SetActive (false);
						gRestartScreen.SetActive (true);
						break;
				}
    }
	//================================================================================================
    private void OnHide()
    {
		// A running show tween is stopped so that only the hide tween drives localPosition.
		Holoville.HOTween.HOTween.Kill (tConfirmScreen);
		Holoville.HOTween.TweenParms tweenParms = new Holoville.HOTween.TweenParms ();
		tweenParms.Prop ("localPosition", new Vector3 (0, -950, -53.55f));
		tweenParms.UpdateType (Holoville.HOTween.UpdateType.TimeScaleIndependentUpdate);
		tweenParms.OnComplete (DoHide);
		Holoville.HOTween.HOTween.To (tConfirmScreen, 0.5f, tweenParms);
    }
	//================================================================================================
	private void DoHide()
	{
		tConfirmScreen.gameObject.SetActive (false);
	}
	//================================================================================================
	void OnDisable()
	{
		Messenger<ConfirmScreenType>.RemoveListener(Events.SHOW_CONFIRM_SCREEN, OnShow);
        Messenger.RemoveListener(Events.HIDE_CONFIRM_SCREEN, OnHide);

	}

}
}//- namespace
