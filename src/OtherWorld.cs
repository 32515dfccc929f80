/*
 * On a near miss, one of two animated characters, picked at random, starts a chat reaction and
 * plays encouragement audio. A per-character timer set to 1 counts down in Update, and the chat
 * ends when Approach returns true for it. Awake registers the instance in Pinball.Globals.
 */
using UnityEngine;

public class OtherWorld : MonoBehaviour {

public GameObject mitchel;
public GameObject becky;

public float timeBetweenCommentsMin;
public float timeBetweenCommentsMax;
public float minTimeBetweenComments;

float timeSinceComment;
float timeTilNextComment;
float mitchelIsTalking;
float beckyIsTalking;

void Awake () {
Pinball.Globals.g_otherWorld = this;
}

void Start () {
timeTilNextComment = Gardadex_Utils.GetRandBetween (timeBetweenCommentsMin, timeBetweenCommentsMax);
}

public void NearMiss () {
// Near misses within minTimeBetweenComments of the last comment are ignored. timeSinceComment
// starts at 0, so the first one also waits that long.
if (timeSinceComment >= minTimeBetweenComments) {
// GetRand(2) returning 0 picks the first character; any other result picks the second.
if (Gardadex_Utils.GetRand (2) == 0) {
mitchel.GetComponent<Animator>().SetTrigger("StartChat");
Pinball.Globals.g_sfxController.PlayEncouragement (true);
mitchelIsTalking = 1f;
} else {
becky.GetComponent<Animator> ().SetTrigger ("StartChat");
Pinball.Globals.g_sfxController.PlayEncouragement (false);
beckyIsTalking = 1f;
}
timeSinceComment = 0f;
}
}

void Update () {
timeSinceComment += Time.deltaTime;
if (Gardadex_Utils.Approach (ref beckyIsTalking, 0f, Time.deltaTime)) {
becky.GetComponent<Animator> ().SetTrigger ("FinishedChat");
}
if (Gardadex_Utils.Approach (ref mitchelIsTalking, 0f, Time.deltaTime)) {
mitchel.GetComponent<Animator> ().SetTrigger ("FinishedChat");
}
}
}
