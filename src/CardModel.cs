/*
 * Spin settings for a card; StartFlying resets the current spin to the configured start value.
 */
using UnityEngine;

public class CardModel : MonoBehaviour {



    public float spinStartPos;
		public float spinLagSpeed;
		public float spinAimOvershoot;
		private float spinNow;
		public float spinSpeed;

    public void StartFlying()
    {
        spinNow = spinStartPos;
    }

    void FixedUpdate()
    {
    }
}
