/*
 * Exposes a tag name as a static string that other code can read.
 */
using UnityEngine;

public class Tags : MonoBehaviour 
{
	static public string DisableWhenLoaded = "DisableWhenLoaded";
}
