using UnityEngine;
using PathologicalGames;
using AiNoCorridor;

/*
 * Area Data Controller
 * Loads in Pre-Generated JSON files
 * Files are loaded in order of difficulty
 * */

namespace AiNoCorridor
{
    public class AreaDataController : MonoBehaviour 
    {
		[SerializeField]
        public int useSpecificCorridorId = 0;
		private int iterativeCorridor;

        // Tutorial, easy, medium, hard
        public int tutorialCount;
        public int easyCount;
        public int mediumCount;
        public int hardCount;
		public bool debugLog = false;
        
        public bool skipTuto;

        public AiNoCorridorBeckyController beckyScript;
        
        // Store the area data
        private AreaDataItemVO[] areaData;

        // The previous corridor
        private int currentCorridor;
		private CorridorDifficulty currentDifficulty;
		
        private void Awake()
        {
            // Step one - load areas from JSON
            TextAsset[] textFiles = Resources.LoadAll<TextAsset>("Data/Minigames/AiNoCorridor/");
            Debug.Log(textFiles);
            areaData = new AreaDataItemVO[textFiles.Length];

            for (int i = 0; i < textFiles.Length; i++)
            {
                areaData[i] = new AreaDataItemVO();
                ParseJSON(textFiles[i].text, areaData[i]);
            }

			// Start with the tutorial corridors unless they are skipped
			if (!skipTuto)
			{
                currentDifficulty = CorridorDifficulty.Tutorial;
	            // Starts at -1 because GetRandomAreaData increments before use, so the first
	            // corridor is index 0.
	            iterativeCorridor = -1;
			}
			else
			{
				currentDifficulty = CorridorDifficulty.Medium;
				// One before the first fixed corridor after the tutorial, as GetRandomAreaData
				// increments before use.
				iterativeCorridor = tutorialCount - 1;
			}
        }
        
        private void OnGUI()
        {
			if (!debugLog) return;
			
			GUILayout.BeginHorizontal();
			
			GUILayout.Button("Iteration : " + iterativeCorridor);

			switch (currentDifficulty)
			{
				case CorridorDifficulty.Easy:
					GUILayout.Button("Easy");
					break;
				case CorridorDifficulty.Medium:
					GUILayout.Button("Medium");
					break;
				case CorridorDifficulty.Hard:
					GUILayout.Button("Hard");
					break;
				default:
					GUILayout.Button("Tuto");
					break;
			}
			
			GUILayout.Button("Corridor : " + currentCorridor);
			GUILayout.Button("Velocity : " + beckyScript.maxVelocityPerSecond);
			
			GUILayout.EndHorizontal();
        }

        // Return a random easy index
        public int randomEasyIndex() { return Random.Range(tutorialCount, tutorialCount + easyCount); }
        // Return a random medium index
        public int randomMediumIndex() { return Random.Range(tutorialCount + easyCount, tutorialCount + easyCount + mediumCount);} 
        // Return a random hard index
        public int randomHardIndex() { return Random.Range(tutorialCount + easyCount + mediumCount, tutorialCount + easyCount + mediumCount + hardCount); }

		// Get the difficulty the corridor should be drawn from
		// Hard corridors become more likely as the iteration number increases
		public CorridorDifficulty getDifficultyForIteration(int iteration)
		{
			// Random.Range with ints excludes the upper bound, so the roll is 0 to 10 inclusive:
			// eleven equally likely values.
			int randomRoll = Random.Range(0, 11);
            
            // first 10 iterations after the tutorial and fixed medium corridors
            if (iteration < tutorialCount + mediumCount + 10)
            {
                // In this band 0-6 gives Medium (7 in 11), 7-8 gives Hard (2 in 11) and 9-10 gives
                // Easy (2 in 11).
                if (randomRoll <= 6)
                {
                    return CorridorDifficulty.Medium;
                }
                else if (randomRoll <= 8)
                {
                    return CorridorDifficulty.Hard;
                }
                else
                {
                    return CorridorDifficulty.Easy;
                }  
            }
            // for the next 10 iterations
            else if (iteration < tutorialCount + mediumCount + 20)
            {
                // Medium drops to 5 in 11 and Hard rises to 4 in 11; Easy stays at 2 in 11 in
                // every band.
                if (randomRoll <= 4)
                {
                    return CorridorDifficulty.Medium;
                }
                else if (randomRoll <= 8)
                {
                    return CorridorDifficulty.Hard;
                }
                else
                {
                    return CorridorDifficulty.Easy;
                }  
            }
            // for the next 10 iterations
            else if (iteration < tutorialCount + mediumCount + 30)
            {
                // Medium 3 in 11, Hard 6 in 11.
                if (randomRoll <= 2)
                {
                    return CorridorDifficulty.Medium;
                }
                else if (randomRoll <= 8)
                {
                    return CorridorDifficulty.Hard;
                }
                else
                {
                    return CorridorDifficulty.Easy;
                } 
            }
            // anything after that
            else
            {
                // From here on Medium is 2 in 11 and Hard 7 in 11.
                if (randomRoll <= 1)
                {
                    return CorridorDifficulty.Medium;
                }
                else if (randomRoll <= 8)
                {
                    return CorridorDifficulty.Hard;
                }
                else
                {
                    return CorridorDifficulty.Easy;
                }
            }
		}

        // Get a random area data object
        public AreaDataItemVO GetRandomAreaData()
        {
			// A value above zero pins every corridor to that index and skips iteration, difficulty
			// and speed changes; index 0 can never be pinned this way.
			if (useSpecificCorridorId > 0)
			{
				return areaData[useSpecificCorridorId];
			}
			
			// Another corridor is being traversed
			iterativeCorridor += 1;
			
			// Tutorial corridor
			if (iterativeCorridor < tutorialCount)
			{
				currentCorridor = iterativeCorridor;
				return areaData[iterativeCorridor];
			}
			
			// Easy corridors are medium corridors
			if(iterativeCorridor < (tutorialCount + mediumCount))
			{
				currentDifficulty = CorridorDifficulty.Medium;
                // Adding easyCount shifts past the easy block: with tutorialCount 3 and easyCount
                // 4, iteration 3 reads index 7, the first medium file.
                currentCorridor = easyCount + iterativeCorridor;
                return areaData[easyCount + iterativeCorridor];
            }

			// increase velocity every 5 corridors
            if (iterativeCorridor >= 30 && iterativeCorridor % 5 == 0)
            {
                beckyScript.maxVelocityPerSecond += 0.12f;
            }
            
            // Decide difficulty of corridor
            currentDifficulty = getDifficultyForIteration( iterativeCorridor );
            
            // Now get a random corridor based on that difficulty
	        switch (currentDifficulty)
			{
				case CorridorDifficulty.Easy:
					currentCorridor = randomEasyIndex();
					break;
				case CorridorDifficulty.Medium:
					currentCorridor = randomMediumIndex();
					break;
				case CorridorDifficulty.Hard:
					currentCorridor = randomHardIndex();
					break;
				default:
					currentCorridor = randomHardIndex();
					break;
			}
			
			return areaData[currentCorridor];
        }

        private void ParseJSON(string jsonData, AreaDataItemVO areaData)
        {   
            Debug.Log("Parse:" + jsonData);

            // Each file is expected to be a top-level JSON array, one entry per placed object.
            JSONObject json = new JSONObject(jsonData, -2, false, false);

            // Create an array
            AreaObjectDataVO[] objectData = new AreaObjectDataVO[json.list.Count];

            for (int i = 0; i < json.list.Count; i++)
            {
                JSONObject thisObj = json.list[i];

                // Get the prefab name
                string prefabName = thisObj.GetField("PrefabName").str;

                // get the position
                Vector3 position = JSONTemplates.ToVector3(thisObj.GetField("Position"));

                // Get the Rotation
                Quaternion rotation = JSONTemplates.ToQuaternion(thisObj.GetField("Rotation"));

                // Get the local Position
                Vector3 localPosition = JSONTemplates.ToVector3(thisObj.GetField("localPosition"));

                // Get the local Rotation
                Quaternion localRotation = JSONTemplates.ToQuaternion(thisObj.GetField("localRotation"));

                Debug.Log("item:" + prefabName + " : " + position + " : " + rotation + " : " + localPosition + " : " + localRotation);
                objectData[i] = new AreaObjectDataVO(prefabName, position, rotation, localPosition, localRotation);  
            }
            
            areaData.SetAreaData( objectData );
        }
        
        
		public void CreateObjects(AreaObjectDataVO[] newObjectData)
		{   
			Debug.Log("Creating objects:" + newObjectData.Length);
			
			foreach (AreaObjectDataVO thisObjectData in newObjectData)
			{
				Debug.Log("Creating ... " + thisObjectData.prefabName);
                // This one prefab name comes from the Powerups pool; every other name must exist
                // in the Obstacles pool or Spawn cannot find it.
                if (thisObjectData.prefabName.Equals("[MinigameCorridorWoodenJumper]"))
                {
                    PoolManager.Pools["Powerups"].Spawn(thisObjectData.prefabName, thisObjectData.position, thisObjectData.rotation);
                }
                else
                {
                    PoolManager.Pools["Obstacles"].Spawn(thisObjectData.prefabName, thisObjectData.position, thisObjectData.rotation);
                }
            }
		}
        
        public void DespawnObjects()
        {
        }
    }
}
