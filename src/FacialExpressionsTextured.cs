/*
 * Animates a face by moving its material's texture offset across a tile sheet, picking tiles from
 * the selected profile's frame list at that profile's rate; SetProfile matches names
 * case-insensitively and changes nothing when no name matches.
 */
using System;
using UnityEngine;

public class FacialExpressionsTextured : FacialExpressions {
	
	public int tilesX;
	public int tilesY;
	
	[Serializable]
	public class Profile {
		public string name;
		public int[] frames;
		public float frameRate;
	}
	
	public Profile[] profiles;
	public Material faceMaterial;
	
	public int currentProfile;
	
	private float currentFrameTime;
	public int currentFrame;
	
	// Use this for initialization
	void Start () {
		
	}

    public override void SetProfile(string profileName)
    {
        int i = 0;
        foreach (Profile profile in profiles)
        {
            if (string.Equals(profile.name, profileName, StringComparison.InvariantCultureIgnoreCase))
            {
                currentProfile = i;
                return;
            }
            i++;
        }
    }
	
	// Update is called once per frame
	void Update () {

		// The clamp is needed because SetProfile leaves currentFrame unchanged, so a switch to a
		// shorter profile could index past its frame list.
		currentFrame = Mathf.Min(currentFrame, profiles[currentProfile].frames.Length - 1);
		
		int currentTile = profiles[currentProfile].frames[Mathf.FloorToInt(currentFrame)];
		
		// With tilesX = 4 and tilesY = 4, tile 6 gives x = 1.5 % 1 = 0.5 and y = (6 / 4 = 1) / 4 =
		// 0.25.
		Vector2 offset = new Vector2((float)currentTile / tilesX % 1, (float)(currentTile / tilesX) / tilesY);
		
		faceMaterial.mainTextureOffset = offset;
		if (faceMaterial.HasProperty("_BumpMap")) {
			faceMaterial.SetTextureOffset("_BumpMap", offset);
		}
		
		currentFrameTime += profiles[currentProfile].frameRate * Time.deltaTime;
		if (currentFrameTime >= 1.0f) {
			currentFrameTime = currentFrameTime % 1;
			// Frames are picked at random rather than in order; at frameRate 2 a new one comes
			// every half second.
			currentFrame = UnityEngine.Random.Range(0, profiles[currentProfile].frames.Length);
		}
	}
}
