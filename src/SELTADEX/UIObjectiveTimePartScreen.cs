/*
 * Shows which of the six time capsule pieces are collected by toggling a found and a not-found
 * object for each, plus a count such as "4/6", refreshing on enable and on every
 * COLLECT_TIME_PIECE message while enabled.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace SELTADEX {
	public class UIObjectiveTimePartScreen : MonoBehaviour {
		public tk2dTextMesh txtCount;

		/// <summary>
		/// Indexed by piece number 0 to 5, as is gTimeNotFoundObject, so both need at least six
		/// entries.
		/// </summary>
		public GameObject[] gTimeObject;
		public GameObject[] gTimeNotFoundObject;

		public UIObjectiveTimePartScreen () {
		}

		void OnEnable () {
			Messenger.AddListener (Events.COLLECT_TIME_PIECE, UpdateTimeScreen);
			UpdateTimeScreen ();
		}

		void OnDisable () {
			Messenger.RemoveListener (Events.COLLECT_TIME_PIECE, UpdateTimeScreen);
		}

		void UpdateTimeScreen () {
			int count = 0;
			for (int i = 0; i < 6; i++) {
				if (DataStorage.HasTimePiece ((DataStorage.TimeCapsulePiece)i)) {
					gTimeObject [i].SetActive (true);
					gTimeNotFoundObject [i].SetActive (false);
					count++;
				} else {
					gTimeObject [i].SetActive (false);
					gTimeNotFoundObject [i].SetActive (true);
				}
			}

			txtCount.text = count + "/6";
		}
	}
}
