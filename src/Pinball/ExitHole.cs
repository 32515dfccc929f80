/*
 * When the ball enters this trigger, deducts 1000 points, freezes its physics, tweens it to the
 * hole over 0.6 s and announces the toilet entry. One second later, the camera starts following
 * the pipes.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

namespace Pinball {
public class ExitHole : MonoBehaviour {

	PinballTempleton templeton;

	// Use this for initialization
	void Start () {
	templeton = Singleton<PinballManager>.Instance.templeton;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter (Collider other) {
	Debug.Log ("ExitHole::OnTriggerEnter:" + other.name);
	if (other.gameObject == templeton.gameObject) {
	StartCoroutine (EnterToilet ());
	}
	}

	IEnumerator EnterToilet () {
	Globals.g_mainLoop.AddScore (-1000);
	// Making the ball kinematic lets the tween, not physics, move it.
	templeton.rigidbody.isKinematic = true;
	HOTween.To (templeton.transform, 0.6f, new TweenParms().Prop("position", transform.position));
	Messenger.Broadcast (PinballEvents.PLAYER_ENTER_TOILET);
	yield return new WaitForSeconds(1f);
	Singleton<PinballManager>.Instance.mainCamera.SetFollowingPipes();
	}
}
}
