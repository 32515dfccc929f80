/*
 * Shows an objectives panel that springs out of a bag object into a tilted peek pose when enabled.
 * Clicking item zooms it to full size and grows a close button, the close button zooms it back,
 * and UI_BAGCLOSE shrinks it into the bag and deactivates it. Rows and hint screens are rebuilt
 * from ObjectiveController on enable and on each OBJECTIVE_COMPLETED event.
 */
using UnityEngine;
using Holoville.HOTween;

namespace SELTADEX {
public class UIObjectivesScreen : MonoBehaviour {
	public tk2dTextMesh[] aObjectives;
	public GameObject[] aCompletedTick;
	public GameObject[] aObjectiveMark;
	public GameObject[] aObjectiveScreen;

	public tk2dUIItem item;

	/// <summary>
	/// True only between a zoom-in and the next ZoomOut, which keeps ChangeZoomedState from zooming
	/// in again while already zoomed.
	/// </summary>
	private bool bIsZoomedIn;
	public Transform tBagObject;
	public tk2dUIItem btnClose;

	void OnEnable () {
		bIsZoomedIn = false;
		item.OnClick += ChangeZoomedState;
		btnClose.OnClick += ZoomOut;

		// Each enable restarts from the bag at a tenth of full scale, so reopening the panel
		// replays the entry animation.
		transform.position = tBagObject.transform.position;
		transform.localScale = new Vector3 (0.1f, 0.1f, 1f);

		item.gameObject.SetActive (true);
		TweenParms parms = new TweenParms ();
		parms.Prop ("localPosition", new Vector3 (202.7f, 35f, 0f));
		parms.Prop ("localRotation", Quaternion.Euler (0f, 0f, 350f));
		parms.Prop ("localScale", new Vector3 (0.4f, 0.4f, 1f));
		HOTween.To (transform, 0.75f, parms);
		btnClose.transform.localScale = new Vector3 (0f, 0f, 1f);

		SetupObjectives ();
		Messenger.AddListener (Events.OBJECTIVE_COMPLETED, SetupObjectives);
		Messenger.AddListener (Events.UI_BAGCLOSE, CloseBag);
	}

	void OnDisable () {
		Messenger.RemoveListener (Events.OBJECTIVE_COMPLETED, SetupObjectives);
		Messenger.RemoveListener (Events.UI_BAGCLOSE, CloseBag);

		btnClose.OnClick -= ZoomOut;
		item.OnClick -= ChangeZoomedState;
	}

	void ZoomOut () {
		bIsZoomedIn = false;

		TweenParms parms = new TweenParms ();
		parms.Prop ("localPosition", new Vector3 (202.7f, 35f, 0f));
		parms.Prop ("localRotation", Quaternion.Euler (0f, 0f, 350f));
		parms.Prop ("localScale", new Vector3 (0.4f, 0.4f, 1f));
		HOTween.To (transform, 0.5f, parms);

		// Kills any pending delayed grow tween on the button so it cannot reappear after this
		// shrink.
		HOTween.Kill (btnClose.transform);
		TweenParms parms2 = new TweenParms ();
		parms2.Prop ("localScale", new Vector3 (0f, 0f, 1f));
		HOTween.To (btnClose.transform, 0.25f, parms2);

		Messenger.Broadcast (Events.UI_SCHOOL_ZOOMED_OUT);

		item.gameObject.SetActive(true);
	}

	void CloseBag () {
		TweenParms parms = new TweenParms ();
		parms.Prop ("position", tBagObject.transform.position);
		parms.Prop ("localScale", new Vector3 (0f, 0f, 1f));
		// Hide deactivates the object, which runs OnDisable and removes all listeners until the
		// next enable.
		parms.OnComplete (Hide);
		HOTween.To (transform, 0.1f, parms);
	}

	void Hide () {
		gameObject.SetActive (false);
	}

	void ChangeZoomedState () {
		if (!bIsZoomedIn) {
			bIsZoomedIn = true;
			item.gameObject.SetActive (false);

			TweenParms parms = new TweenParms ();
			parms.Prop ("localPosition", new Vector3 (0f, 0f, -20f));
			parms.Prop ("localRotation", Quaternion.Euler (0f, 0f, 0f));
			parms.Prop ("localScale", new Vector3 (1f, 1f, 1f));
			HOTween.To (transform, 0.5f, parms);

			HOTween.Kill (btnClose.transform);
			TweenParms parms2 = new TweenParms ();
			parms2.Prop ("localScale", new Vector3 (1f, 1f, 1f));
			// The delay matches the 0.5s panel tween, so the button grows only once the panel has
			// arrived.
			parms2.Delay (0.5f);
			HOTween.To (btnClose.transform, 0.25f, parms2);

			Messenger.Broadcast (Events.UI_SCHOOL_ZOOMED_IN);
		}
	}

	void SetupObjectives () {
		Objective[] aObj = ObjectiveController.GetObjectiveList ();
		// All hint screens are cleared first and each incomplete objective then enables its own,
		// so several can show at once.
		foreach (GameObject obj in aObjectiveScreen) {
			obj.SetActive (false);
		}

		// aCompletedTick and aObjectiveMark need at least as many entries as aObjectives; with 3
		// objectives and 5 rows, rows 3 and 4 are blanked.
		for (int i = 0; i < aObjectives.Length; i++) {
			if (aObj.Length > i) {
				Objective obj = aObj [i];
				aObjectives [i].text = obj.GetObjectiveName ();

				if (obj.IsObjectiveCompleted ()) {
					aCompletedTick [i].SetActive (true);
					aObjectiveMark [i].SetActive (false);
				} else {
					aCompletedTick [i].SetActive (false);
					aObjectiveMark [i].SetActive (true);

					ShowObjectiveScreen (obj.GetObjectiveType ());
				}
			} else {
				aCompletedTick [i].SetActive (false);
				aObjectiveMark [i].SetActive (false);
				aObjectives [i].text = string.Empty;
			}
		}
	}

	void ShowObjectiveScreen (EnumObjectives eObjective) {
		// Needs at least four aObjectiveScreen entries; two objective types share screen 1, and
		// unlisted types show no screen.
		switch (eObjective) {
		case EnumObjectives.eFindPiecesOfTheTimeCapsule:
			aObjectiveScreen [2].SetActive (true);
			break;
		case EnumObjectives.eFindWillsOtherPranks:
			aObjectiveScreen [1].SetActive (true);
			break;
		case EnumObjectives.ePickupTulipSurprise:
			aObjectiveScreen [1].SetActive (true);
			break;
		case EnumObjectives.eStopWill:
			aObjectiveScreen [3].SetActive (true);
			break;
		case EnumObjectives.eTravelToAssemblyHall:
			aObjectiveScreen [0].SetActive (true);
			break;
		default:
			break;
		}
	}
}
}
