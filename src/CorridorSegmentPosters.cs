/*
 * Runs once on Start: it hides every left and right poster, then for each side separately shows
 * one random poster when GetRand(chanceOfPosterInArea) returns 0.
 */
using UnityEngine;

public class CorridorSegmentPosters : MonoBehaviour
{
	public int chanceOfPosterInArea;
	public Poster[] postersLeft;
	public Poster[] postersRight;

	void Start ()
	{
		for (int i = 0; i < postersLeft.Length; ++i)
			postersLeft[i].gameObject.SetActive(false);
		for (int i = 0; i < postersRight.Length; ++i)
			postersRight[i].gameObject.SetActive(false);
		int random;
		if (Gardadex_Utils.GetRand(chanceOfPosterInArea) == 0)
		{
			random = Gardadex_Utils.GetRand(postersLeft.Length);
			// Only the index equal to random is shown, so at most one poster per side is visible;
			// an index outside the array shows none.
			for (int i = 0; i < postersLeft.Length; ++i)	
			{
				if (i == random)
				{
					postersLeft[i].gameObject.SetActive(true);
				}
			}
		}
		if (Gardadex_Utils.GetRand(chanceOfPosterInArea) == 0)
		{
			random = Gardadex_Utils.GetRand(postersRight.Length);
			for (int i = 0; i < postersRight.Length; ++i)	
			{
				if (i == random)
				{
					postersRight[i].gameObject.SetActive(true);
				}
			}
			
		}
	}
}
