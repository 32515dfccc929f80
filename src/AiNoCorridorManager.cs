/*
 * Holds scene references for the AiNoCorridor scene. On Awake and after each level load it looks
 * up the pool, channels, player, obstacle types, area data and segment controllers. When any other
 * scene is active, it destroys its own GameObject instead.
 */
using UnityEngine;
using PathologicalGames;
using AiNoCorridor;

public class AiNoCorridorManager : Singleton<AiNoCorridorManager> 
{
	public SpawnPool objectPool;
	public Channels channels;
	public AiNoCorridorBeckyController playerController;
	public ObstacleTypes obstacleTypes;
	public AreaDataController areaDataController;
	public SegmentController segmentController;
	public bool showHowToUI;
	
	protected AiNoCorridorManager() 
	{ 
		
	}
	
	void Awake() 
	{
		Debug.Log("AiNoCorridorManager::AWAKE");
		SetupReferences();
		
		showHowToUI = true;
	}
	
	void OnDisable() 
	{
		
	}
	
	void OnLevelWasLoaded() {
		SetupReferences();
	}
		
	private void SetupReferences() 
	{
		if(Application.loadedLevelName != "AiNoCorridor")
		{
			Object.Destroy(this.gameObject);			
			return;
		}
		
		objectPool = Object.FindObjectOfType(typeof(SpawnPool)) as SpawnPool; 
		// The scene must contain an object tagged AiNoCorridorChannels, because GetComponent is
		// called on the result directly. The FindObjectOfType lookups just leave null when nothing
		// matches.
		channels = GameObject.FindGameObjectWithTag("AiNoCorridorChannels").GetComponent<Channels>();
		playerController = Object.FindObjectOfType(typeof(AiNoCorridorBeckyController)) as AiNoCorridorBeckyController;
		obstacleTypes = Object.FindObjectOfType(typeof(ObstacleTypes)) as ObstacleTypes;
		areaDataController = Object.FindObjectOfType(typeof(AreaDataController)) as AreaDataController;
		segmentController = Object.FindObjectOfType(typeof(SegmentController)) as SegmentController;
	}
}
