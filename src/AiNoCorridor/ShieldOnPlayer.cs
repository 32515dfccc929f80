/*
 * Runs a timed shield on the player: StartGame resets it to off, Show turns it on for
 * shieldDuration seconds, and Update counts the timer down, making the shield flash near its end
 * and switching it off when Approach on the timer returns true. Each on or off change is passed to
 * the becky object's controller through SetUsingShield.
 */
using UnityEngine;

namespace AiNoCorridor
{
	public class ShieldOnPlayer : MonoBehaviour
	{
		public ParticleSystem gotParticles;
		public ParticleSystem particlesOnShield;
		public GameObject actualShield;
		public GameObject becky;

		public float timeBeforeEndForFlash;
		public float shieldDuration;

		public bool active;

		float shieldTimer;

		public void StartGame()
		{
			active = false;
			shieldTimer = 0;
			actualShield.SetActive (false);
			becky.GetComponent<AiNoCorridorBeckyController>().SetUsingShield (active);

			particlesOnShield.Stop();
		}

		public void Show()
		{
			active = true;
			actualShield.SetActive (true);
			shieldTimer = shieldDuration;

			GetComponent<ZoomAndPopup>().StartSpinAndZoom();

			gotParticles.Play ();

			becky.GetComponent<AiNoCorridorBeckyController>().SetUsingShield (active);
			particlesOnShield.Play();

			GetComponent<FlashObject>().StopFlashing();
		}

		void Update()
		{
			// The isFlashing check keeps StartFlashing from being called every frame, and
			// shieldTimer > 0 keeps an expired shield from starting to flash.
			if(!GetComponent<FlashObject>().isFlashing && shieldTimer > 0 && shieldTimer <= timeBeforeEndForFlash)
			{
				GetComponent<FlashObject>().StartFlashing();
			}

			if(Gardadex_Utils.Approach(ref shieldTimer, 0, Time.deltaTime))
			{
				active = false;
				becky.GetComponent<AiNoCorridorBeckyController>().SetUsingShield (active);
				GetComponent<ZoomAndPopup>().HideZoom ();
				particlesOnShield.Stop();
			}
		}

		void OnTriggerEnter(Collider other)
		{
			if (!active)
				return;
		}
	}
}
