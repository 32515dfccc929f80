using UnityEngine;

public class ObstacleTypes : MonoBehaviour {

	[SerializeField] private AbstractObstacle[] obstacles;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public AbstractObstacle GetRandomObstacle() {
		// The upper bound is exclusive for ints, so every entry can be picked; an empty array
		// throws.
		return obstacles[Random.Range(0, obstacles.Length)];
	}
}
