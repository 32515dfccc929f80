/*
 * Each frame places this object using GetPositionBetween with 0.5, between its Awake position and
 * tentaclePos.
 */
using UnityEngine;

public class ToiletBowlLookatScript : MonoBehaviour {

	private Vector3 startPosition;
	public GameObject tentaclePos;

	void Awake () {
	// Captured once, so the anchor stays fixed while this object moves.
	startPosition = gameObject.transform.position;
	}

	void Update () {
	transform.position = Gardadex_Utils.GetPositionBetween (0.5f, startPosition, tentaclePos.transform.position);
	}
}
