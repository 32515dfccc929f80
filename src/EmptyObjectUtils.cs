using UnityEngine;

/*
 * This utility is for controlling an empty object, currently used by the lock objects
 */
public class EmptyObjectUtils : MonoBehaviour {
	//store the original scale, used for multiplying
	private Vector3		originalScale;
	private Vector3		originalLocalPosition;
	private bool 		scaleSet = false;
	
	public void SetIsVisible ( bool isVis ) {

	}
	
	void Awake () {
		//set original scale when turned on
		if( scaleSet == false ) {
			scaleSet = true;
			originalScale = gameObject.transform.localScale;
			originalLocalPosition = gameObject.transform.localPosition;
		}
	}
	
	public void SetScale3 ( Vector3 inScale ) {
		gameObject.transform.localScale = inScale;
	}
	
	/// <summary>
	/// Scaling is relative to the Awake scale, so repeated calls don't compound.
	/// </summary>
	public void MultiplyScale ( float inScale ) {
		Vector3 newScale = new Vector3 ( inScale * originalScale.x, inScale * originalScale.y, inScale * originalScale.z );	
		
		gameObject.transform.localScale = newScale;
	}
}
