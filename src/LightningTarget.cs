using UnityEngine;

/// <summary>
/// Marker component identifying objects lightning can aim at.
/// </summary>
public class LightningTarget : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
