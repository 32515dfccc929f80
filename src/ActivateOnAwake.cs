using UnityEngine;

/// <summary>
/// Forces this object active or inactive when it wakes, whatever state it was saved in.
/// </summary>
public class ActivateOnAwake : MonoBehaviour {

	[SerializeField] bool setToActive;
	// Use this for initialization
	void Awake () {
		this.gameObject.SetActive(setToActive);
	}
}
