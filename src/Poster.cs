/*
 * Picks a random name from posterTextures and loads that texture from Resources under
 * Textures/Posters. It puts the texture on planeObject, then changes one axis of this object's
 * local scale so the frame matches the image's height-to-width ratio.
 */
using UnityEngine;

public class Poster : MonoBehaviour {

	[SerializeField] private GameObject planeObject;
	[SerializeField] private string[] posterTextures; 
	// Use this for initialization
	void Start () 
	{
		int rand = Gardadex_Utils.GetRand(posterTextures.Length);
		
		Texture2D myTexture = Resources.Load("Textures/Posters/" + posterTextures[rand]) as Texture2D;
		planeObject.renderer.material.mainTexture = myTexture;
		
		//conserve aspect ratio
		float imageAspect = (float)myTexture.height/myTexture.width;
		float frameAspect = gameObject.transform.localScale.y/gameObject.transform.localScale.x;
		
		Vector3 myNewScale = gameObject.transform.localScale;
		//3 thick vs 2 tall
		if (imageAspect < frameAspect)
		{
			// The image is wider than the frame, so x is kept and y is scaled. For example, scale
			// (3,2) with a 300x100 image gives 0.33 < 0.67, so y = 100 * 3/300 = 1.
			float widthRatio = gameObject.transform.localScale.x/myTexture.width;
			myNewScale.y = myTexture.height * widthRatio;
			gameObject.transform.localScale = myNewScale;
		}
		else
		{
			//4 tall vs 3 thick
			float heightRatio = gameObject.transform.localScale.y/myTexture.height;
			// The image is as tall as the frame or taller, so y is kept and x is scaled from the
			// image's height.
			myNewScale.x = myTexture.width * heightRatio;
			gameObject.transform.localScale = myNewScale;
		}
	}
}
