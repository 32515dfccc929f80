/*
 * Slides the how-to panel in on SHOW_HOW_TO_SCREEN and out on HIDE_HOW_TO_SCREEN, moving this
 * transform between two local positions over 0.5s. gHowTo is activated before the slide in and
 * deactivated once the slide out completes.
 */
using UnityEngine;

public class UIHowToTransition : MonoBehaviour {

	public Vector3 vTransitionIn;
	public Vector3 vTransitionOut;
	public GameObject gHowTo;

	void OnEnable()
	{
		Messenger.AddListener( Events.SHOW_HOW_TO_SCREEN, TransitionIn  );
		Messenger.AddListener( Events.HIDE_HOW_TO_SCREEN, TransitionOut  );
	}

	void OnDisable()
	{
		Messenger.RemoveListener( Events.SHOW_HOW_TO_SCREEN, TransitionIn );
		Messenger.RemoveListener( Events.HIDE_HOW_TO_SCREEN, TransitionOut );
	}


	void TransitionIn()
	{
		gHowTo.SetActive( true );
		transform.localPosition = vTransitionOut;
		Holoville.HOTween.TweenParms tParms = new Holoville.HOTween.TweenParms();
		tParms.Prop( "localPosition", vTransitionIn );
		tParms.UpdateType( Holoville.HOTween.UpdateType.TimeScaleIndependentUpdate );

		Holoville.HOTween.HOTween.To( transform, 0.5f, tParms );
	}

	void TransitionOut()
	{
		// Snapping to the in position first means the slide out always covers the full distance,
		// even if a slide in was still running.
		transform.localPosition = vTransitionIn;
		Holoville.HOTween.TweenParms tParms = new Holoville.HOTween.TweenParms();
		tParms.Prop( "localPosition", vTransitionOut );
		tParms.UpdateType( Holoville.HOTween.UpdateType.TimeScaleIndependentUpdate );
		tParms.OnComplete( HideSelf );
		Holoville.HOTween.HOTween.To( transform, 0.5f, tParms );
	}

	void HideSelf()
	{
		gHowTo.SetActive( false );
	}
}
