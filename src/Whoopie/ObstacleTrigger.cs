/*
 * When any collider enters, sends the hit to its obstacle's GotHit and then to the main loop's
 * PlayerHitObstacle.
 */
using UnityEngine;

namespace Whoopie 
{
public class ObstacleTrigger : MonoBehaviour 
{

	public ObstacleWill obstacle;

	// Use this for initialization
	void Start () {
	
	}
	

	void OnTriggerEnter(Collider other)
	{
		
		Gardadex_Utils.Log("Obstacle Trigered " + other.gameObject.name);

		obstacle.GotHit();

		Globals.g_mainLoop.PlayerHitObstacle();

	}
	
	
	

}
}
