/*
 * Start runs as a coroutine: it additively loads "Music_room", waits for the load to finish, then
 * moves the "[root]" object to a fixed position.
 */
using UnityEngine;
using System.Collections;

public class AdditiveLoadLevelExample : MonoBehaviour
{
    IEnumerator Start()
    {
        AsyncOperation async = Application.LoadLevelAdditiveAsync("Music_room");
        yield return async;
		
		GameObject.Find("[root]").transform.position = new Vector3(0.746073F, 1.150047F, -3.671679F);
    }
	
	void Update() {
	}
}
