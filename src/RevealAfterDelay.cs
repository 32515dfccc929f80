using UnityEngine;
using System.Collections;

/// <summary>
/// Hides a text mesh on start and shows it after a delay.
/// </summary>
public class RevealAfterDelay : MonoBehaviour 
{
	private tk2dTextMesh textMesh;
	
	[SerializeField]
	private float delay = 5f;

	// Use this for initialization
	IEnumerator Start () 
	{
		textMesh = GetComponent<tk2dTextMesh>();
		
		// Transparent rather than disabled, so layout stays fixed during the delay.
		textMesh.color = Color.clear;
		
		yield return new WaitForSeconds(delay);

		textMesh.color = Color.white;
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
