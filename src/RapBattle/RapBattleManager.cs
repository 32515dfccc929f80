/*
 * Scene-wide singleton that keeps references to the camera, segment, UI and sound controllers and
 * to the three characters' animators. It looks them up again on every level load and resets the
 * static battle data.
 */
using UnityEngine;

namespace RapBattle
{
    /**
     * This class stores references to major objects.
     */
    public class RapBattleManager : Singleton<RapBattleManager>
    {
        public RapBattleCameraController camController;
        public SegmentController segmentController;
        public UIController uiController;
        public Animator mitchellAnimator;
        public Animator willAnimator;
        public Animator beckyAnimator;
        public SFXController sfxController;
        public bool showHowToUI;

        /// <summary>
        /// The protected constructor stops instances from being created with new outside the
        /// Singleton hierarchy.
        /// </summary>
        protected RapBattleManager()
        {
        }

        private void Awake()
        {
            UnityEngine.Debug.Log("RapBattleManager::AWAKE");
            SetupReferences();
            // showHowToUI is set to true only here, after SetupReferences.
            showHowToUI = true;
        }

        private void OnLevelWasLoaded()
        {
            SetupReferences();
        }

        private void SetupReferences()
        {
            // Outside the RapBattle scene the manager destroys its own GameObject. Inside it,
            // health returns to 3, gameOver is cleared and each reference is found again. A
            // missing tagged character makes GetComponent throw a null reference.
            if (Application.loadedLevelName != "RapBattle")
                Destroy(this.gameObject);
            else
            {
                RapBattleData.gameOver = false;
                RapBattleData.computerHealth = 3;
                RapBattleData.humanHealth = 3;
                camController = FindObjectOfType(typeof(RapBattleCameraController)) as RapBattleCameraController;
                segmentController = FindObjectOfType(typeof(SegmentController)) as SegmentController;
                uiController = FindObjectOfType(typeof(UIController)) as UIController;
                mitchellAnimator = GameObject.FindGameObjectWithTag("RapMitchell").GetComponent<Animator>();
                willAnimator = GameObject.FindGameObjectWithTag("RapWill").GetComponent<Animator>();
                beckyAnimator = GameObject.FindGameObjectWithTag("RapBecky").GetComponent<Animator>();
                sfxController = FindObjectOfType(typeof(SFXController)) as SFXController;
            }
        }
    }
}
