using UnityEngine;

public class SchoolUIController : MonoBehaviour 
{
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
