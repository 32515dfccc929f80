/*
 * Persists across scene loads and draws an 80-pixel back button on every scene except index 0,
 * which it loads when pressed.
 */
using UnityEngine;

public class BackGUI : MonoBehaviour 
{
	
	private bool showGUI;
	
	// Use this for initialization
	void Start ()
	{
		DontDestroyOnLoad(this);
	}
	
	void OnGUI ()
	{
		if(!showGUI) return;
		if (GUI.Button (new Rect (0, 0, 80, 80), "<"))
		{
			Application.LoadLevel(0);
		}
	}
	
	void OnLevelWasLoaded()
	{
		if (Application.loadedLevel == 0)
		{
			showGUI = false;
		}
		else
		{
			showGUI = true;
		}
	}
	
	void Update ()
	{
	
	}
}
