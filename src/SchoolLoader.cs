/*
 * Shows an animated loading label while the scene named levelToLoad loads in the background; the
 * load starts on the first Update.
 */
using UnityEngine;

public class SchoolLoader : MonoBehaviour {
	public string levelToLoad = "Corridor - expanded";
	
	private tk2dTextMesh textMesh;
	private int dots = 0;
	private float dotTimer = 0f;
	
	private bool loadingStarted = false;
	
	// Use this for initialization
	void Start () {
		textMesh = GetComponent<tk2dTextMesh>();
		
	}
	
	// Update is called once per frame
	void Update () {
		if(loadingStarted == false){
			loadingStarted = true;
			Application.LoadLevelAsync( levelToLoad );
		}
		
		textMesh.text = "Loading" + new string('.', dots );
		
		dotTimer += Time.deltaTime;
		// A dot is added every half second, and the count cycles through 0, 1, 2, 3 and back to 0.
		if(dotTimer >= 0.5f)
		{
			dotTimer = 0f;
			dots ++;
			if(dots > 3){
				dots = 0;
			}
		}
	}
}
