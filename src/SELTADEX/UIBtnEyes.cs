/*
 * Moves the eyes transform while the button is held. Pressing tweens tEyes to its local origin,
 * and releasing tweens it back down to y -18.51948. Each move takes 0.1 s and ignores time scale,
 * so it also works while the game is paused.
 */
using SELTADEX;using UnityEngine;
namespace SELTADEX
{
public class UIBtnEyes : MonoBehaviour {
	
	private tk2dUIItem item;
	public Transform tEyes;
	
	//================================================================================================
	void OnEnable()
	{
		item = GetComponent<tk2dUIItem>();
		// Down and up handlers are added as a pair and removed together in OnDisable, so
		// re-enabling does not duplicate them.
		item.OnDown += HandleOnDown;
		item.OnUp += HandleOnUp;
	}
	//================================================================================================
	void OnDisable()
	{
		item.OnDown -= HandleOnDown;
		item.OnUp -= HandleOnUp;
	}

	//================================================================================================
	private void HandleOnDown ()
	{
		Holoville.HOTween.TweenParms tweenParms = new Holoville.HOTween.TweenParms ();
		tweenParms.Prop ("localPosition", new Vector3 (0, 0, 0));
		tweenParms.UpdateType (Holoville.HOTween.UpdateType.TimeScaleIndependentUpdate);
		Holoville.HOTween.HOTween.To(tEyes, 0.1f, tweenParms);
	}
	
	//================================================================================================
	private void HandleOnUp()
	{
		Holoville.HOTween.TweenParms tweenParms = new Holoville.HOTween.TweenParms ();
		// The resting position: the eyes sit 18.51948 units below where they move to on press.
		tweenParms.Prop ("localPosition", new Vector3 (0, -18.51948f, 0));
		tweenParms.UpdateType (Holoville.HOTween.UpdateType.TimeScaleIndependentUpdate);
		Holoville.HOTween.HOTween.To(tEyes, 0.1f, tweenParms);
	}
}
}//- namespace
