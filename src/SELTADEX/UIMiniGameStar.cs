/*
 * Shows a star with particles when the best score is beaten, and plays extra sparkles on request.
 */
using UnityEngine;

namespace SELTADEX
{
    public class UIMiniGameStar : MonoBehaviour
    {
        public ParticleSystem particle;

        void OnEnable()
        {
            renderer.enabled = false;
            Messenger.AddListener(Events.MINI_GAME_SCORE_BEAT, Flash);
            Messenger.AddListener(Events.MINI_GAME_SCORE_SPARKLES, Sparkle);
        }

        /// <summary>
        /// Only the first beat per enable shows the star and plays particles; the renderer stays on
        /// until the next OnEnable hides it.
        /// </summary>
        void Flash()
        {
            if (!renderer.enabled)
            {
                renderer.enabled = true;
                particle.Play();
            }
        }

        void Sparkle()
        {
            particle.Play();
        }
        
        void OnDisable()
        {
            Messenger.RemoveListener(Events.MINI_GAME_SCORE_BEAT, Flash);
            Messenger.RemoveListener(Events.MINI_GAME_SCORE_SPARKLES, Sparkle);
        }
    } 
}
