using UnityEngine;


public class PerformanceController : MonoBehaviour 
{
    public PerformanceController()
    {
    }
	// Use this for initialization
	void Start () {
		// Asks for 60 fps; platform vsync settings may still limit it.
		Application.targetFrameRate = 60; 
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
