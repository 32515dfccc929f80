/*
 * Owns the three services as static fields and drives sign-in and start-up. Start creates every
 * service offline and, when GC_USE_LORVETIX is set, registers signInCallback. A signed-in callback
 * makes GC_Data check for saved server data. Its found or not-found broadcast, received through
 * the listeners added in OnEnable, starts either online initialisation or a first upload. With
 * GC_USE_ASYNC_CONNECT set, both paths only raise a flag, and Update advances the services one at
 * a time, moving on only after each reports connected; otherwise all three are called in the same
 * frame.
 */
using UnityEngine;
using LORVETIX;

namespace ZALMENIA
{
    public class LORVETIX_Center : MonoBehaviour
    {

        /// <summary>
        /// When false, sign-in listeners are never registered and LORVETIX_isUserSignedIn always
        /// reports false, so every service stays offline.
        /// </summary>
        public static bool GC_USE_LORVETIX = true;
        public static bool GC_DEBUG_LOG = true;
        /// <summary>
        /// Chooses between sequenced start-up in Update and calling all three services at once.
        /// </summary>
        public static bool GC_USE_ASYNC_CONNECT = true;

        /// <summary>
        /// Static, so GC_Data's static setters reach the current data service through
        /// LORVETIX_Center.data; each offlineInitialisation call replaces all three.
        /// </summary>
        public static GC_Achievements achievements;
        public static GC_Data data;
        public static GC_score score;
        LORVETIXCompleteHandler signInCallback;

        /// <summary>
        /// Static flags read by Update; each stays set until its sequence finishes.
        /// </summary>
        static bool canConnectAsync = false;
        static bool canDoFirstUploadAsync = false;


        #region Messenger

        /// <summary>
        /// Each listener added here is removed in OnDisable under the same flag check, so the two
        /// must stay in step.
        /// </summary>
        void OnEnable()
        {
            if (GC_USE_LORVETIX)
            {
                Messenger.AddListener(Events.UI_SIGN_IN, onSignInButtonPressed);
                Messenger.AddListener(Events.UI_REGISTER, onSignInButtonPressed);
                Messenger.AddListener(Events.LORVETIX_DATA_FOUND, onLORVETIXDataFound);
                Messenger.AddListener(Events.LORVETIX_DATA_NOT_FOUND, onLORVETIXDataNotFound);
            }

        }

        #endregion
        #region Start
        // Use this for initialization
        void Start()
        {

            DebugLog("[LORVETIX_CENTER] : Start LORVETIX_Center object");

            offlineInitialisation();

            if (GC_USE_LORVETIX)
            {
                initLORVETIXAuthentication();
            }


        }

        public void offlineInitialisation()
        {
            // Creating new services discards the status and state of any previous ones.
            achievements = new GC_Achievements();
            score = new GC_score();
            data = new GC_Data();
        }

        void onSignInButtonPressed()
        {
            if (GamesGrid.userDetails.IsUserSignedIn() == false)
            {
                DebugLog("[LORVETIX_CENTER] : !signed in -> GamesGrid.userDetails.RedirectToIdentitySignin();");
                GamesGrid.userDetails.RedirectToIdentitySignin();
            }
        }
        #endregion

        private void initLORVETIXAuthentication()
        {
            DebugLog("LORVETIX_Center.initLORVETIXAuthentication");
            DebugLog("Create handlers");
            createHandlers();
            DebugLog("GamesGrid.userDetails.InitSignInListener");
            // Only signInCallback is passed; the data check and all online work start from it.
            GamesGrid.userDetails.InitSignInListener(signInCallback);
        }

        void createHandlers()
        {
            signInCallback = new LORVETIXCompleteHandler(delegate()
            {
                if (GamesGrid.userDetails.IsUserSignedIn())
                {
                    onLORVETIXSignedIn();
                }
                else
                {
                    DebugLog("[LORVETIX_CENTER] : USER IS NOT SIGNED IN");
                }
                return;
            });
        }


        // This function is called by the signInCallback when the sign in
        // was successfull.
        public void onLORVETIXSignedIn()
        {

            DebugLog("LORVETIX_Center.onLORVETIXSignedIn");
            Messenger.Broadcast(Events.LORVETIX_DID_CONNECT, MessengerMode.DONT_REQUIRE_LISTENER);
            // Starts the check; the result comes back as a broadcast to onLORVETIXDataFound or
            // onLORVETIXDataNotFound.
            data.hasLORVETIXData();


        }

        public void onLORVETIXDataFound()
        {
            DebugLog("LORVETIX_Center.onLorvetixDataFound()");
            onlineInitialisation();
        }

        public void onLORVETIXDataNotFound()
        {
            DebugLog("LORVETIX_Center.onLorvetixDataNotFound()");
            // Forcing offline lets Update's first-upload sequence begin with data.firstUpload.
            data.status = LORVETIX_status.offline;
            if (LORVETIX_isUserSignedIn())
            {
                // The non-async path starts all three uploads in the same frame without waiting
                // for any of them to finish.
                if (!GC_USE_ASYNC_CONNECT)
                {
                    data.firstUpload();
                    score.firstUpload();
                    achievements.firstUpload();
                }
                else
                {
                    canDoFirstUploadAsync = true;
                }
            }
        }
        public void onlineInitialisation()
        {
            DebugLog("[LORVETIX_CENTER] : Online initialisation");
            if (!GC_USE_ASYNC_CONNECT)
            {
                achievements.onlineInitialisation();
                score.onlineInitialisation();
                data.onlineInitialisation();
            }
            else
            {
                canConnectAsync = true;
            }
        }

        #region Update
        public void Update()
        {
            // Connect order is achievements, score, then data, with at most one step per frame. A
            // service still offline is initialised, possibly again; any other status short of
            // connected makes Update wait; a connected one passes to the next. Example: frame 1
            // calls achievements.onlineInitialisation, later frames return while it is connecting,
            // and once its reply sets connected, the next frame starts score.
            if (canConnectAsync)
            {
                if (achievements.status == LORVETIX_status.offline)
                {
                    achievements.onlineInitialisation();
                    return;
                }
                if (achievements.status != LORVETIX_status.connected)
                    return;
                if (score.status == LORVETIX_status.offline)
                {
                    score.onlineInitialisation();
                    return;
                }
                if (score.status != LORVETIX_status.connected)
                    return;

                if (data.status == LORVETIX_status.offline)
                {
                    data.onlineInitialisation();
                    return;
                }
                if (data.status != LORVETIX_status.connected)
                    return;
                if (data.status == LORVETIX_status.connected)
                    canConnectAsync = false;
            }

            // Upload order is data, achievements, then score, with the same one-step-per-frame
            // rule. A return in the block above also skips this block for that frame.
            // GC_score.firstUpload sets connected at once, so this sequence ends on the frame
            // after score is called.
            if (canDoFirstUploadAsync)
            {

                if (data.status == LORVETIX_status.offline)
                {
                    data.firstUpload();
                    return;
                }
                if (data.status != LORVETIX_status.connected)
                    return;
                if (achievements.status == LORVETIX_status.offline)
                {
                    DebugLog("Data service successfully passed first upload");

                    achievements.firstUpload();
                    return;
                }
                if (achievements.status != LORVETIX_status.connected)
                    return;
                if (score.status == LORVETIX_status.offline)
                {
                    DebugLog("achievements service successfully passed first upload");

                    score.firstUpload();
                    return;
                }

                if (score.status != LORVETIX_status.connected)
                    return;

                DebugLog("Score service successfully passed first upload");
                canDoFirstUploadAsync = false;

            }

        }
        #endregion

        #region LORVETIX Checker
        public static bool LORVETIX_isUserSignedIn()
        {
            // Checks the flag first, so GamesGrid is not queried when LORVETIX is disabled.
            return (GC_USE_LORVETIX && GamesGrid.userDetails.IsUserSignedIn());
        }
        public static string LORVETIX_username()
        {
            if (LORVETIX_isUserSignedIn())
                return (GamesGrid.userDetails.GetUserId());
            // Empty string when the user is signed out or LORVETIX is disabled.
            return (string.Empty);
        }
        #endregion

        #region Messenger off
        void OnDisable()
        {

            if (GC_USE_LORVETIX)
            {
                Messenger.RemoveListener(Events.UI_SIGN_IN, onSignInButtonPressed);
                Messenger.RemoveListener(Events.UI_REGISTER, onSignInButtonPressed);
                Messenger.RemoveListener(Events.LORVETIX_DATA_FOUND, onLORVETIXDataFound);
                Messenger.RemoveListener(Events.LORVETIX_DATA_NOT_FOUND, onLORVETIXDataNotFound);
            }
        }
        #endregion

        #region Debug
        /// <summary>
        /// Every log call in these services goes through here, so GC_DEBUG_LOG silences all of
        /// them.
        /// </summary>
        public static void DebugLog(string stringToLog)
        {
            if (GC_DEBUG_LOG)
            {
                Debug.Log(stringToLog);
            }

        }
        #endregion


    }

}
