using UnityEngine;

/// <summary>
/// Billboard Utils - for changing characteristics
/// </summary>
public class BillboardUtils : MonoBehaviour {
	public bool useTextureScale = false;			//use the size of the texture to set the scale?
	public bool useMaterialForAlpha = false;
	
	
	//store the original scale, used for multiplying
	private Vector3		originalScale;
	
	/// <summary>
	/// The base scale is captured only on the first enable, so re-enabling after MultiplyScale
	/// doesn't bake the multiplied scale in.
	/// </summary>
	private bool		firstEnable = true;
	private Color		myColour = new Color(1,1,1,1);
	
	
	private MeshFilter		mf;
	
	// Use this for initialization
	void Start () {
	
	}
	
	public void ChangeTexture ( Texture2D newTex ) {
		gameObject.renderer.material.mainTexture = newTex;
	}
	
	public void TurnOnRenderer () {
		gameObject.renderer.enabled = true;
	}
	
	void Awake () {
		mf = gameObject.GetComponent<MeshFilter>();
	}
	
	void OnEnable () {
		//are we setting the scale based upon the texture?
		if( firstEnable ) {
			if( useTextureScale == true ) {
				// A 256 by 128 texture gives a scale of 25.6 by 12.8. This two-value Vector3 sets
				// z to 0.
				gameObject.transform.localScale = new Vector3 ( renderer.material.mainTexture.width/10.0f, renderer.material.mainTexture.height/10.0f );	
			}
			originalScale = gameObject.transform.localScale;
			firstEnable = false;
		}
	}
	
	public void SetOriginalScale ( float newScale ) {
		originalScale = new Vector3 ( newScale, newScale, newScale );
	}
	
	
	/*
	 * scale it proportionally so it fits within a desired range
	 */
	public void SetMaximumScale ( float inScale ) {
		// The larger of x and y becomes inScale and the other keeps its ratio; z is left alone.
		// For example, (4, 2) with inScale 1 gives a factor of 0.25 and a scale of (1, 0.5).
		float scalingFactor = 1.0f;
		
		//is the X scale the bigger one?
		if( gameObject.transform.localScale.x > gameObject.transform.localScale.y ) {
			scalingFactor = inScale / gameObject.transform.localScale.x;
		}
		else {
			scalingFactor = inScale / gameObject.transform.localScale.y;
		}
		
		//apply the scalingFactor
		Vector3 newScale = gameObject.transform.localScale;
		newScale.x *= scalingFactor;
		newScale.y *= scalingFactor;
		
		gameObject.transform.localScale = newScale;
	}
	
	public void SetAlphaWithMaterial ( float inAlpha ) {
		Color c = gameObject.renderer.material.color;
		
		c.a = inAlpha;
		
		gameObject.renderer.material.color = c;
	}
	
	
	/// <summary>
	/// Alpha is kept from the cache, so colour and alpha can be set independently. Writing mf.mesh
	/// gives this object its own mesh copy.
	/// </summary>
	public void SetColour ( Color inCol ) {
		MeshFilter mf = gameObject.GetComponent<MeshFilter>();
		
		//maintain current alpha
		inCol.a = myColour.a;
		
		//keep track of the colour
		myColour = inCol;
		
		//assign the vertex colours throughout the whole mesh
		Color[] colors = new Color[mf.sharedMesh.vertices.Length];
		for( int i = 0; i < mf.sharedMesh.vertices.Length; i++ ) {
			colors[i] = inCol;	
		}
		mf.mesh.colors = colors;
	}
	
	
	public void SetAlpha ( float inAlpha ) {	
		//cache alpha
		myColour.a = inAlpha;
		
		// Alpha stays cached even without a MeshFilter, so a later SetColour uses it.
		if( mf == null ) return;
		
		//assign the vertex colours throughout the whole mesh (including alpha)
		Color[] colors = new Color[mf.sharedMesh.vertices.Length];
		Color unendingColour = new Color ( myColour.r, myColour.g, myColour.b, inAlpha );
		for( int i = 0; i < mf.sharedMesh.vertices.Length; i++ ) {
			colors[i] = unendingColour; 
		}
		
		mf.mesh.colors = colors;		
	}
	
	/*
	 * In my experience with some dynamically generated billboards you need to use the function call below instead
	 */
	public void SetAlphaOfSharedMesh ( float inAlpha ) {	
		//cache alpha
		myColour.a = inAlpha;
		
		//assign the vertex colours throughout the whole mesh (including alpha)
		Color[] colors = new Color[mf.sharedMesh.vertices.Length];
		Color unendingColour = new Color ( myColour.r, myColour.g, myColour.b, inAlpha );
		for( int i = 0; i < mf.sharedMesh.vertices.Length; i++ ) {
			colors[i] = unendingColour; 
		}
		// This writes the shared mesh, so every object using it changes too.
		mf.sharedMesh.colors = colors;		
	}

	public void MultiplyScale ( float inScale ) {
		// This is relative to originalScale, so calls don't compound: 2 then 3 gives three times
		// the original size.
		Vector3 newScale = new Vector3 ( inScale * originalScale.x, inScale * originalScale.y, inScale * originalScale.z );	
		
		gameObject.transform.localScale = newScale;
	}

	public void SetScale ( float inScale ) {
		Vector3 newScale = new Vector3 ( inScale, inScale, inScale );	
		
		gameObject.transform.localScale = newScale;
	}
	
	public void SetScale3 ( Vector3 inScale ) {
		gameObject.transform.localScale = inScale;
	}
	
	public void SetIsVisible ( bool isVis ) {
		gameObject.renderer.enabled = isVis;
	}
}
