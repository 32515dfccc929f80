/*
 * A pooled pickup that ObstacleFactory places on the spline through StartObject. While on the
 * track it spins about its local y axis. Once the hero is past it, it returns itself to the
 * Obstacles pool, the same pool it was spawned from.
 */
using UnityEngine;

namespace Whoopie
{
    public class Powerup : MonoBehaviour
    {
        public enum State
        {
            kOnTrack,
            kJumpingOver,
            kClingingOn

        };
        public State state;


        float jumpingOverTimer;

        public float jumpingOverDuration;
        Vector3 startJumpOverLocalPos;
        Vector3 endJumpOverLocalPos;


        /// <summary>
        /// Holds 1000 until StartObject sets the real spline position.
        /// </summary>
        float splinePosition = 1000;


        public float rotateSpeed;

        [SerializeField]
        private Animator animator;


        public WhoopieCushion whoopie;


        void Awake()
        {
            Gardadex_Utils.Log("Awake " + base.gameObject.name);

            // Each instance looks up the scene's WhoopieCushion in Awake, replacing any value set
            // on the public field.
            this.whoopie = FindObjectOfType(typeof(WhoopieCushion)) as WhoopieCushion;
        }

        void OnSpawned()
        {
            Gardadex_Utils.Log("Spawn " + base.gameObject.name);


            // The pool reuses instances, so each spawn resets the state to kOnTrack.
            this.state = State.kOnTrack;

            base.gameObject.SetActive(true);

        }
        void OnDespawned()
        {
            Gardadex_Utils.Log("OnDespawned " + base.gameObject.name);
        }

        public void StartObject(Vector3 startPos, Transform fakeObstacleTransform, float inSplinePosition)
        {
            Gardadex_Utils.Log("StartObject " + base.gameObject.name);

            this.splinePosition = inSplinePosition;

            this.transform.position = startPos;
            this.transform.rotation = fakeObstacleTransform.rotation;
        }


        public void GotHit()
        {
        }


        void Update()
        {

            if (this.state == State.kOnTrack)
            {
                Vector3 angles = this.transform.localEulerAngles;
                // For example, rotateSpeed 90 with a 0.02 second frame adds 1.8 degrees of yaw.
                angles.y += rotateSpeed * Time.deltaTime;
                this.transform.localEulerAngles = angles;

                // Despawns 0.1 behind the hero, across the wrap from 1 back to 0, as obstacles do.
                if (this.splinePosition + 0.1f < whoopie.GetSplinePositionNear(this.splinePosition))
                {
                    PathologicalGames.PoolManager.Pools["Obstacles"].Despawn(this.transform);
                }
            }

        }




    }
}
