/*
 * Holds shared references for the pinball scene: it finds the ball and entry hole itself, and
 * other components register into its remaining fields.
 */
using UnityEngine;

namespace Pinball {
public class PinballManager : Singleton<PinballManager> {
	public PinballTempleton templeton;
	public CameraFollow mainCamera;
	public EntryHole entryHole;
	public PlugHoleManager plugHoleManager;
	public CameraThroughPiping cameraThroughPiping;

	public bool showHowToUI;
protected PinballManager () {
}

void Awake () {
Debug.Log ("PinballManager::AWAKE");
SetupReferences();
// MainLoop's Start reads this flag to show the how-to screen, then clears it.
showHowToUI = true;
}

void Start () {
}

void OnLevelWasLoaded () {
SetupReferences ();
}

void SetupReferences () {
//if first level just exit cause these references not hooked up
if (Application.loadedLevelName != "Pinball") {
Destroy (gameObject);
} else {
templeton = FindObjectOfType(typeof(PinballTempleton)) as PinballTempleton;
entryHole = FindObjectOfType (typeof(EntryHole)) as EntryHole;
}
}
}
}
