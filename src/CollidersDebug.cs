/*
 * Shows or hides the renderers of this object's direct children that are active in the hierarchy,
 * following the displayColliders flag.
 */
using UnityEngine;

public class CollidersDebug : MonoBehaviour {
public bool displayColliders;
private bool displayed;

// Use this for initialization
void Start () {
foreach (Transform child in gameObject.transform) {
if (child.gameObject.activeInHierarchy) {
// At start only renderers that are off are touched, so children already visible stay visible even
// when the flag is false.
if (!child.gameObject.renderer.enabled) {
child.gameObject.renderer.enabled = displayColliders;
}
}
}
displayed = displayColliders;
}

// Update is called once per frame
void Update () {
if (displayColliders != displayed) {
foreach (Transform child in gameObject.transform) {
if (child.gameObject.activeInHierarchy) {
child.gameObject.renderer.enabled = displayColliders;
}
}
displayed = displayColliders;
}
}
}
