using UnityEngine;

namespace AiNoCorridor
{
    public class CameraTrackingPoint : MonoBehaviour
    {
        public enum State
        {
            kNotStartedYet, 
            kStartRace,
            kPlayerTurningAround,
            kRacing
        };

        // Offset from the player while racing
        [SerializeField]
        public Vector3 offset = Vector3.zero;
        // Offset from the player at the start of the race
        [SerializeField]
        public Vector3 offsetStart = Vector3.zero;
        // How far the start offset moves each 0.02 seconds while the race starts
        [SerializeField]
        public Vector3 startCamMove = Vector3.zero;
        [SerializeField]
        BeckyLookAt lookAtThing;            //the object that we are going to look at
        [SerializeField]
        Vector3 lagSpeed;                   // How much lag in the player tracking
        [SerializeField]
        Vector3 lagSpeedTurnAround;         // How much lag in the player tracking while turning around
        
        Vector3 currentOffset;
        Vector3 actualPosition;

        public State state;

        public AiNoCorridor.AiNoCorridorBeckyController player;

        Vector3 startPlayerPos;

        void Awake()
        {
            Gardadex_Utils.Log("CAMERA - Start");
            SetState(State.kNotStartedYet);
        }


        // Use this for initialization
        void Start()
        {
            Gardadex_Utils.Log("CAMERA - Start");
            player = AiNoCorridorManager.Instance.playerController;
            startPlayerPos = player.transform.position;
            // Requires AiNoCorridorManager.Instance to be ready by Start; the camera begins at the
            // start offset.
            actualPosition = player.transform.position + offsetStart;

            currentOffset = offsetStart;
            transform.position = actualPosition;
        }

        public void SetState(State newState)
        {
            Gardadex_Utils.Log("CAMERA - SetState " + newState.ToString());

            state = newState;
        }

        // Update is called once per frame
        void Update()
        {
            if (state == State.kStartRace)
            {
                Vector3 newPosition = player.transform.position + currentOffset;

                // Scaled by deltaTime over 0.02 so the offset moves startCamMove per 0.02 seconds
                // regardless of frame rate.
                currentOffset = currentOffset + startCamMove * (Time.deltaTime / 0.02f);

                actualPosition = newPosition;

                transform.position = newPosition;
            }
            else if (state == State.kPlayerTurningAround)
            {
                Vector3 newPosition = player.transform.position + offset;
                // Vertical follow is halved: the camera rises only half as far as the player
                // climbs above the start height.
                newPosition.y = startPlayerPos.y + (player.transform.position.y - startPlayerPos.y) * 0.5f + offset.y;

                Gardadex_Utils.LagTo(ref actualPosition, newPosition, lagSpeedTurnAround);

                transform.position = actualPosition;
            }
            else if (state == State.kRacing)
            {
                UpdateRacing();

            }


        }


        void UpdateRacing()
        {            
            Vector3 FollowPosition = player.transform.position + offset;
            FollowPosition.y = startPlayerPos.y + (player.transform.position.y - startPlayerPos.y) * 0.5f + offset.y;

            // No lag, follow the player directly
            if (lagSpeed.x >= 1.0f)
            {
                this.transform.position = FollowPosition;

                return;
            }

            // Lag the follow pos where the player is now
            Gardadex_Utils.LagTo(ref actualPosition, FollowPosition, lagSpeed);
            // With minDeltaX -1, the camera is clamped so it never sits more than one unit ahead
            // of the player on x.
            float deltaX = player.transform.position.x - actualPosition.x;
            float minDeltaX = -1.0f;

            if (deltaX < minDeltaX)
            {
                actualPosition.x = player.transform.position.x - minDeltaX;
            }

            this.transform.position = actualPosition;
        }
    }
}
