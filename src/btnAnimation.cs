/*
 * Button feedback. Hovering scales the object to 125% and back over 0.25 s. A click drops
 * gDownObject to local (0, 0, 1) and then, after a 0.5 s delay, raises it back to (0, 56, 1).
 * OnClick is virtual so subclasses can change the click behaviour.
 */
using SELTADEX;using UnityEngine;

public class btnAnimation : MonoBehaviour {

	private tk2dUIItem item;
	public GameObject gDownObject;

	//================================================================================================
	void OnEnable()
	{
		item = GetComponent<tk2dUIItem>();
		item.OnClick += OnClick;
		item.OnHoverOver += OnHoverOver;
		item.OnHoverOut += OnHoverOut;
	}

	//================================================================================================
	private void OnHoverOut()
	{
		Holoville.HOTween.HOTween.To (transform, 0.25f, "localScale", new Vector3 (1, 1, 1));
	}
	
	//================================================================================================
	private void OnHoverOver()
	{
		Holoville.HOTween.HOTween.To (transform, 0.25f, "localScale", new Vector3 (1.25f, 1.25f, 1));
	}

	//================================================================================================
	protected virtual void OnClick()
	{
		Holoville.HOTween.TweenParms tweenParms = new Holoville.HOTween.TweenParms ();
		tweenParms.Delay (0.5f);
		tweenParms.Prop ("localPosition", new Vector3 (0, 56, 1));

		// Both tweens start on the same click. The immediate one moves down over 0.5 s, and the
		// delayed one begins as it ends, giving a down-then-up motion lasting 1 s in total.
		Holoville.HOTween.HOTween.To (gDownObject.transform, 0.5f, tweenParms);
		Holoville.HOTween.HOTween.To (gDownObject.transform, 0.5f, "localPosition", new Vector3 (0, 0, 1));
	}
	
	//================================================================================================
	void OnDisable()
	{
		item.OnClick -= OnClick;
		item.OnHoverOver -= OnHoverOver;
		item.OnHoverOut -= OnHoverOut;
	}
}
