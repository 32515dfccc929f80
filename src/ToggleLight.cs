using UnityEngine;

public class ToggleLight : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	void OnGUI()
	{
		// An 80-pixel button in the top-right corner shows whether the light is on. Each press
		// flips the Light on this object.
		if (GUI.Button (new Rect (Screen.width - 80, 0, 80, 80), GetComponent<Light>().enabled.ToString()))
 		{
   			GetComponent<Light>().enabled = !GetComponent<Light>().enabled;
 		}
	}
}
