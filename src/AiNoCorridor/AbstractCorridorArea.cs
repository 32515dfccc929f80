using UnityEngine;

namespace AiNoCorridor
{  
	/// <summary>
	/// Empty base that only supplies ICorridorArea.
	/// </summary>
	public class AbstractCorridorArea : MonoBehaviour, AiNoCorridor.ICorridorArea 
	{	
		// Use this for initialization
		void Start () 
		{	
		}
		
		// Update is called once per frame
		void Update () {
		}
	}
}
