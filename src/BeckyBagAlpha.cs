/*
 * Gives a tk2d sprite a brief scale pulse each time a school collectable's collected sequence
 * completes, listening from Start until the object is destroyed.
 */
using UnityEngine;
using Holoville.HOTween;

public class BeckyBagAlpha : MonoBehaviour 
{
	private tk2dSprite sprite;
	
	private Vector3 enlargedScale;
	
	
	
	void Start()
	{
		sprite = GetComponent<tk2dSprite>();
		
		// The target is the starting scale plus 0.05 per axis, so a scale of 1,1,1 grows to
		// 1.05,1.05,1.05.
		enlargedScale = sprite.scale + new Vector3(0.05f, 0.05f, 0.05f);
		
		AddListeners();
	}
	
	void OnDestroy()
	{
		RemoveListeners();
	}
	
	private void AddListeners()
 	{
    	Messenger<eCollectableType>.AddListener(Events.SCHOOL_COLLECTABLE_COLLECTED_SEQUENCE_COMPLETE, HandleSequenceComplete);
 	}
	
	private void RemoveListeners()
 	{
    	Messenger<eCollectableType>.RemoveListener(Events.SCHOOL_COLLECTABLE_COLLECTED_SEQUENCE_COMPLETE, HandleSequenceComplete);
 	}
	
	private void HandleSequenceComplete(eCollectableType item)
	{
		Debug.Log("BeckyBagAlpha HandleSequenceComplete");
		
		// Two yoyo loops grow the sprite to the enlarged scale and back over 0.2s each, so it ends
		// at its original size.
		HOTween.To(sprite, 0.2f, new TweenParms().Prop("scale", enlargedScale).Loops(2, LoopType.Yoyo));
	}
}
