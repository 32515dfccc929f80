/*
 * Every half second places one pooled item on the spline 0.1 ahead of the hero. The fakeObstacle
 * helper is set to the spline's point and orientation there, and fakeObstacleLocal gets a sideways
 * x of -1, 0 or 1. The world position of fakeObstacleLocal and the helper's rotation then seed
 * either an ObstacleWill or the first powerup prefab, chosen at random.
 */
using UnityEngine;

public class ObstacleFactory : MonoBehaviour 
{

	public WhoopieCushion whoopie;
	
	public GameObject[] powerupPrefab;
  	public GameObject obstaclePrefab;

	public GameObject fakeObstacle;
	public GameObject fakeObstacleLocal;

	public CurvySpline curvySpline;

	float timeTilNextObstacle;
	
	// Use this for initialization
	void Start () 
	{
		// A zero timer makes the first Update spawn at once.
		this.timeTilNextObstacle = 0;
	}
	


	void AddObstacle()
	{

		float whoopieSplinePosition = whoopie.GetSplinePosition();

		float newPosition = whoopieSplinePosition + 0.1f;

		
		// Spline positions run from 0 to 1, so 0.95 becomes 1.05 and wraps to 0.05.
		if (newPosition > 1)
		{
			newPosition -=1 ;
		}
		
		fakeObstacle.transform.position = curvySpline.Interpolate( newPosition);

		Vector3 locPos = fakeObstacleLocal.transform.localPosition;

        
        // x is -1 when GetRand(3) returns 0; otherwise a second draw picks 1 or 0.
        if (Gardadex_Utils.GetRand(3) == 0)
        {
            locPos.x = -1.0f;


        }
        else
        {
            if (Gardadex_Utils.GetRand(2) == 0)
            {
                locPos.x = 1;
            }
            else
            {
                locPos.x = 0;
            }
        }
        
        
		fakeObstacleLocal.transform.localPosition = locPos;

		fakeObstacle.transform.rotation = curvySpline.GetOrientationFast(newPosition );
        
        if (Gardadex_Utils.GetRand(2) == 0)
        {
		    Transform tr = PathologicalGames.PoolManager.Pools["Obstacles"].Spawn(obstaclePrefab.transform);

		    tr.GetComponent<ObstacleWill>().StartObject(fakeObstacleLocal.transform.position ,fakeObstacle.transform, newPosition);
        }
        else
        {
		    Transform tr = PathologicalGames.PoolManager.Pools["Obstacles"].Spawn(powerupPrefab[0].transform);

            tr.GetComponent<Whoopie.Powerup>().StartObject(fakeObstacleLocal.transform.position ,fakeObstacle.transform, newPosition);

        }
        
	}


	
	// Update is called once per frame
	void Update () 
	{

		this.timeTilNextObstacle -= Time.deltaTime ;

		if (this.timeTilNextObstacle <= 0)
		{
			AddObstacle();
			this.timeTilNextObstacle = 0.5f;

		}

	}


}
