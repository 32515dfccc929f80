using UnityEngine;

namespace AiNoCorridor
{
    /// <summary>
    /// Serves the inspector-assigned obstacles of the opening corridor.
    /// </summary>
    public class FirstCorridorArea : AbstractCorridorArea
    {
	    [SerializeField]
        private AbstractObstacle[] obstacles;

        // Use this for initialization
        void Start()
        {
            
        }

        // Update is called once per frame
        void Update () {
		
        }
        
        
        public AbstractObstacle[] GetObstacles()
        {
            return obstacles;
        }
    }

}
