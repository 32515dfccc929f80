/*
 * Spawns one area's recorded prefabs from the Obstacles pool under a parent, tags each obstacle
 * with its corridor index and this area, and counts the collectibles. Obstacles report pickups
 * through GotOneCollectible, which signals when the count reaches zero, and DespawnItems returns
 * everything to the pool. SpawnItems must run before DespawnItems, since the list is created there
 * and set to null afterwards.
 */
using System.Collections.Generic;
using PathologicalGames;
using AiNoCorridor;
using UnityEngine;

/**
 * A CorridorArea is made up of obstacles and collectibles.
 * This class describes the data required to create a corridor area.
 */
public class CorridorArea
{
    public AreaDataItemVO areaData;
    
    private int numCollectibles;
    private int numCollectiblesAtStart;
    
    //spawned objects
    private List<Transform> spawnedObjects;
    
    public CorridorArea()
    {
    }
    
    public void SpawnItems(int corridorIndex, Transform parent)
    {
        // Resetting here keeps a reused area from carrying over counts or spawned objects from a
        // previous spawn.
        numCollectibles = 0;
        spawnedObjects = new List<Transform>();
        
        foreach (AreaObjectDataVO thisObjectData in areaData.GetAreaData())
        {
           Transform spawnedGameObject = PoolManager.Pools["Obstacles"].Spawn(thisObjectData.prefabName);
           
           spawnedGameObject.transform.parent = parent;
           
           spawnedGameObject.transform.localPosition = thisObjectData.localPosition;
           spawnedGameObject.transform.localPosition = thisObjectData.localPosition;
           
           spawnedGameObject.GetComponent<AbstractObstacle>().SetSpawnLocalPos(thisObjectData.localPosition);
           spawnedGameObject.GetComponent<AbstractObstacle>().SetSpawnLocalRot(thisObjectData.localRotation);
           
           spawnedObjects.Add(spawnedGameObject);
           
           spawnedGameObject.GetComponent<AbstractObstacle>().corridorIndex = corridorIndex;
           spawnedGameObject.GetComponent<AbstractObstacle>().corridorArea = this;
           
           if (spawnedGameObject.GetComponent<AbstractObstacle>().obstacleType == AbstractObstacle.ObstacleType.kCollectible)
           {
               numCollectibles++;
           }
       }
       
       // Remembered so that the full-set score stays fixed while numCollectibles counts down; for
       // example, 3 collectibles give 3 times Globals.scoreForCollectable.
       numCollectiblesAtStart = numCollectibles;
    }
    
    public float GetScoreForAllCollectibles()
    {
        return numCollectiblesAtStart * Globals.scoreForCollectable;
    }
    
    public bool GotOneCollectible()
    {
        numCollectibles--;
        Gardadex_Utils.Log("GOT an OBSTACLES " + numCollectibles);
        
        // This is true only for the pickup that takes the count from 1 to 0; an area spawned with
        // no collectibles goes to -1 and never returns true.
        return (numCollectibles == 0);
    }
    
    public void DespawnItems()
    {
        foreach(Transform spawnedObject in spawnedObjects)
        {
            PoolManager.Pools["Obstacles"].Despawn(spawnedObject);
        }

        spawnedObjects.Clear();
        spawnedObjects = null;
    }
}
