/*
 * Reusable hover effect. The object scales to vOverScale when the pointer enters this object's
 * tk2dUIItem and to vOutScale when it leaves, each as a 0.1 s tween that ignores time scale. Both
 * targets come from the inspector, so a scale left at its default of zero shrinks the object to
 * nothing.
 */
using SELTADEX;using UnityEngine;
namespace SELTADEX
{
public class UIBtnScaleOnHover : MonoBehaviour 
{
	private tk2dUIItem item;
	/// <summary>
	/// Target local scale while the pointer is over the item.
	/// </summary>
	public Vector3 vOverScale;
	/// <summary>
	/// Target local scale after the pointer leaves, normally the object's resting scale.
	/// </summary>
	public Vector3 vOutScale;
	
	//================================================================================================
	void OnEnable()
	{
		item = GetComponent<tk2dUIItem>();
		item.OnHoverOver += OnHoverOver;
		item.OnHoverOut += OnHoverOut;
	}
	
	//================================================================================================
	void OnDisable()
	{
		// Removing the handlers that OnEnable added keeps repeated enables from stacking them.
		item.OnHoverOver -= OnHoverOver;
		item.OnHoverOut -= OnHoverOut;
	}

	//================================================================================================
	private void OnHoverOver()
	{
		Holoville.HOTween.TweenParms tweenParms = new Holoville.HOTween.TweenParms ();
		tweenParms.Prop ("localScale", vOverScale);
		tweenParms.UpdateType (Holoville.HOTween.UpdateType.TimeScaleIndependentUpdate);
		Holoville.HOTween.HOTween.To(transform, 0.1f, tweenParms);
	}

	//================================================================================================
	private void OnHoverOut ()
	{
		Holoville.HOTween.TweenParms tweenParms = new Holoville.HOTween.TweenParms ();
		tweenParms.Prop ("localScale", vOutScale);
		tweenParms.UpdateType (Holoville.HOTween.UpdateType.TimeScaleIndependentUpdate);
		Holoville.HOTween.HOTween.To(transform, 0.1f, tweenParms);
	}
}
}//- namespace
