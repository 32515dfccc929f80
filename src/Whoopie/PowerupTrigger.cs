/*
 * When any collider enters its trigger, calls GotHit on the linked Powerup and then
 * PlayerGotPowerup on the main loop.
 */
using UnityEngine;

namespace Whoopie
{
    public class PowerupTrigger : MonoBehaviour
    {

        public Powerup obstacle;

        // Use this for initialization
        void Start()
        {

        }


        void OnTriggerEnter(Collider other)
        {

            Gardadex_Utils.Log("Powerup Trigered " + other.gameObject.name);

            obstacle.GotHit();

            Globals.g_mainLoop.PlayerGotPowerup();

        }




    }
}
