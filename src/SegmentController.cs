/*
 * Builds the corridor as a chain of pooled segments and extends it as play goes on. Start moves
 * the scene's start segment to the origin, chains a first section after it and spawns an area.
 * Each door-open message adds the next section after the newest one, or places the end segment
 * once corridorSectionCount reaches maxCorridorSections. Each new-area message either despawns the
 * oldest section after a delay or ends the game with a win. allSections stays oldest-first, so
 * index 0 is removed and the last entry is extended.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using PathologicalGames;

public class SegmentController : MonoBehaviour {

	[SerializeField] GameObject corridorSegmentStartArea;
	[SerializeField] GameObject corridorSegmentNormalPrefab;
	[SerializeField] GameObject corridorSegmentDoorsPrefab;
	[SerializeField] GameObject corridorSegmentEnd;
	[SerializeField] GameObject invisibleCircle;
	[SerializeField] GameObject corridorAreaPrefab;
	/// <summary>
	/// With the default of 1, the first door opening places the end segment and the next new-area
	/// trigger wins, so only the first section is ever built.
	/// </summary>
	[SerializeField] int maxCorridorSections = 1;

	Vector3 endPositionOfCurrentSegment;
	/// <summary>
	/// Holds a later section's door position until the old section is despawned, so
	/// GetDistanceFromEnd keeps measuring to the current door until then.
	/// </summary>
	Vector3 endPositionOfCurrentSegmentQueued;
	List<CorridorSection> allSections;
	CorridorSegmentStart startSegment;
	int corridorIndex;
    /// <summary>
    /// Starts at 0 and is raised by each door opening before the comparison there.
    /// </summary>
    int corridorSectionCount;

	void Awake () {
		allSections = new List<CorridorSection>();
		corridorIndex = 0;
	}

	void Start () {		

		CreateStartSegment();
		allSections.Add(CreateCorridorSection(startSegment));
		CreateArea();

		RegisterListeners();
	}

	void OnDestroy() {	
		RemoveListeners();
	}

	void RemoveListeners(){
		Messenger.RemoveListener( Events.AINOCORRIDOR_CORRIDOR_DOOR_OPEN, HandleCorridorDoorOpen );
		Messenger.RemoveListener( Events.AINOCORRIDOR_NEW_AREA_TRIGGER, HandleNewAreaEntered );
	}

	void RegisterListeners() {
		Messenger.AddListener( Events.AINOCORRIDOR_CORRIDOR_DOOR_OPEN, HandleCorridorDoorOpen );
		Messenger.AddListener( Events.AINOCORRIDOR_NEW_AREA_TRIGGER, HandleNewAreaEntered );
	}

	void HandleNewAreaEntered() {			
		CorridorSection cs = allSections[0];

		// This compares against the count already raised by door openings. With max 3, the first
		// two openings add sections and the third places the end. New-area triggers despawn old
		// sections until the count reaches 3, then the next one wins.
		if(corridorSectionCount < maxCorridorSections) {
			StartCoroutine("DespawnOldCorridorInALittleWhile",cs);						
		}
		else  { //e.g. win game 

			Singleton<AiNoCorridorManager>.Instance.playerController.DoEndSequence();			

	    	Messenger.Broadcast(AiNoCorridor.AiNoCorridorEvents.GAME_OVER_WIN);
	    	
		}
	}

	IEnumerator DespawnOldCorridorInALittleWhile(CorridorSection corridorToDespawn) {
		// Waits 0.6 s of scaled time before returning the old section's pieces to their pools.
		yield return new WaitForSeconds(0.6f);


		corridorToDespawn.corridorArea.DespawnItems();

		foreach(AbstractSegment segment in corridorToDespawn.segments) {
			PoolManager.Pools["Corridors"].Despawn(segment.transform);
		}
		// Removes index 0 on the assumption that it is still the section captured when the
		// coroutine started.
		allSections.RemoveAt(0);

		// With the old section gone, the door of the section built after it becomes the measured
		// end.
		endPositionOfCurrentSegment = endPositionOfCurrentSegmentQueued;
	}

	void HandleCorridorDoorOpen() {

		// The last segment of the newest section is its doors segment, so the new section attaches
		// after the doors.
		CorridorSection corridorSection = allSections[allSections.Count-1];
		AbstractSegment segment = corridorSection.segments[corridorSection.segments.Count-1];
		
		corridorSectionCount++;
		if(corridorSectionCount < maxCorridorSections) {			
			allSections.Add(CreateCorridorSection(segment));							
		}
		else {
			CreateEndSegment(segment);
		}
	}

	void CreateStartSegment() {
		Transform start = corridorSegmentStartArea.transform;
		startSegment = start.GetComponent<CorridorSegmentStart>();
		// The start segment is a scene object moved rather than spawned, so it never enters
		// allSections and is never despawned.
		start.transform.position = Vector3.zero;
	}

	void CreateArea() {
		PoolManager.Pools["Areas"].Spawn(corridorAreaPrefab.transform);
	}

	public float GetDistanceFromEnd(float xPosition) {
		// Negative while the player is before the current doors on x; e.g. x 50 with the end at 80
		// gives -30.
		return xPosition - endPositionOfCurrentSegment.x;
	}

	CorridorSection CreateCorridorSection(AbstractSegment lastSegment) {
		
		CorridorSection cs = new CorridorSection();
		List<AbstractSegment> segments = new List<AbstractSegment>();
		
		// Ten normal segments, then one doors segment: 11 entries in all.
		for(int i = 0; i < 10; i++ ) {
			Transform s = PathologicalGames.PoolManager.Pools["Corridors"].Spawn(corridorSegmentNormalPrefab.transform,Vector3.zero,Quaternion.identity);	
			segments.Add(s.GetComponent<AbstractSegment>());


			if(i == 0) {				
				// Front-attach world position minus back-attach local position puts the new back
				// attach on the previous front, given identity rotation and unit scale. A front at
				// (10,0,0) and a back at local (-2,0,0) place the segment at (12,0,0).
				segments[0].transform.position = lastSegment.GetAttachPointFront().position - segments[0].GetAttachPointBack().localPosition;
			}
			else {
				segments[i].transform.position = segments[i-1].GetAttachPointFront().position - segments[i].GetAttachPointBack().localPosition;
			}
		}	

		Transform t = PathologicalGames.PoolManager.Pools["Corridors"].Spawn(corridorSegmentDoorsPrefab.transform,Vector3.zero,Quaternion.identity);	
		CorridorSegmentDoors csd = t.GetComponent<CorridorSegmentDoors>();
		csd.transform.position = segments[segments.Count-1].GetAttachPointFront().position - csd.GetAttachPointBack().localPosition;

		// Only the first section, built from the start segment, sets the end directly; later ones
		// queue it until DespawnOldCorridorInALittleWhile applies it.
		if(lastSegment == startSegment) {
			endPositionOfCurrentSegment = csd.transform.position;
		}
		else {
			endPositionOfCurrentSegmentQueued = csd.transform.position;
		}

		segments.Add(csd);

		cs.segments = segments;		
		
		AreaDataItemVO areaData = Singleton<AiNoCorridorManager>.Instance.areaDataController.GetRandomAreaData();
		cs.corridorArea = new CorridorArea();
		cs.corridorArea.areaData = areaData;	
	    // Each section gets the next corridorIndex, and its items spawn from its first segment's
	    // spawn point.
	    cs.corridorArea.SpawnItems(corridorIndex++,segments[0].GetObstacleSpawnPoint());

		return cs;
	}	


	void CreateEndSegment(AbstractSegment lastSegment) {
		// The end segment is a scene object moved after the last doors segment, not spawned from a
		// pool.
		Transform e = corridorSegmentEnd.transform;
		CorridorSegmentEnd end = e.GetComponent<CorridorSegmentEnd>();
		end.transform.position = lastSegment.GetAttachPointFront().position - end.GetAttachPointBack().localPosition;
	}
}
