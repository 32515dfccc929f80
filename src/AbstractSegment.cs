/*
 * Base for every corridor piece, holding inspector-set front and back attach points and an
 * obstacle spawn point. SegmentController chains pieces by fitting each back onto the previous
 * front.
 */
using UnityEngine;

public class AbstractSegment : MonoBehaviour, ISegment {

	[SerializeField] protected Transform attachPointFront; 
	[SerializeField] protected Transform attachPointBack; 
	[SerializeField] protected AiNoCorridor.Channels channels;
	[SerializeField] protected Transform obstacleSpawnPoint;

	protected void Setup () {		
	}

	public Transform GetAttachPointFront () {
		return attachPointFront;
	}

	public Transform GetObstacleSpawnPoint() {
		return obstacleSpawnPoint;
	}

	public Transform GetAttachPointBack () {
		return attachPointBack;
	}
}
