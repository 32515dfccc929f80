/*
 * Saves game progress as 0/1 ints in PlayerPrefs: settings options, unlocked mini-games, and
 * collected pranks and time-capsule pieces. It syncs a snapshot of them with the
 * "private"/"gameData" record of GamesGrid.dataModule. Static accessors read and write
 * PlayerPrefs, and setters called with saveToLORVETIX true upload a fresh snapshot through
 * LORVETIX_Center.data when the user is signed in. On sign-in, hasLORVETIXData reads the record's
 * "hasLORVETIXData" field and broadcasts found or not found. Found leads to
 * getGameDataFromLORVETIX, which applies the server values through the same setters with saving
 * turned off; not found leads to firstUpload. The handlers built in the constructor move status to
 * connected, or back to offline when a fetch fails.
 */
using LORVETIX;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ZALMENIA
{
    public class GC_Data : LORVETIX_Service
    {
        LORVETIXCompleteHandler setHasDataSuccessHandler;
        LORVETIXDataCompleteHandler getHasDataSuccessHandler;
        LORVETIXCompleteHandler setGameDataSuccessHandler;
        LORVETIXDataCompleteHandler getGameDataSuccessHandler;
        /// <summary>
        /// Used by the save requests; it only logs, so a failed save leaves status where it was,
        /// such as firstUpload.
        /// </summary>
        LORVETIXCompleteHandler errorHandler;
        LORVETIXCompleteHandler getHasDataErrorHandler;

        /// <summary>
        /// Holds the last reply from hasLORVETIXData. An error in that request leaves this flag
        /// as it was and is not taken as no data.
        /// </summary>
        public bool foundLORVETIXData = false;

	#region Data Type
	/// <summary>
	/// Member names become part of the storage keys (eRope gives "prank_eRope"), so renaming one
	/// orphans both the PlayerPrefs value and the server entry. Order and numeric values do not
	/// affect the keys.
	/// </summary>
	public enum PrankType
	{
		eTulipSurprise,
		eBiliousBladder,
		eMagicMirror,
		eHairQueen,
		eSpanish,
		eRope
	};

	/// <summary>
	/// Keys are "time_" plus the member name, so the same renaming rule holds here.
	/// </summary>
	public enum TimeCapsulePiece
	{
		eLockingThingy,
		ePileOfGears,
		eSpinAMaJigger,
		eTheClankinator,
		eConnectingWhatsit,
		eVitalGizmo
	};
	#endregion

        /// <summary>
        /// Builds the handlers at construction, so hasLORVETIXData and the save methods can be
        /// called right away; unlike the other services, this constructor does not call
        /// offlineInitialisation.
        /// </summary>
        public GC_Data()
        {
            serviceName = "GC_Data";
            LORVETIX_Center.DebugLog("create GC_Data object");
            createHandlers();
        }

        public override void offlineInitialisation()
        {
            status = LORVETIX_status.offline;
        }

        public override void onlineInitialisation()
        {
            getGameDataFromLORVETIX();
            // Set after the request, so a callback that ran synchronously would be overwritten.
            status = LORVETIX_status.connecting;
        }

        /// <summary>
        /// Uploads the local snapshot; setGameDataSuccessHandler then sets connected, while a
        /// failed upload leaves firstUpload, which LORVETIX_Center.Update waits on.
        /// </summary>
        public override void firstUpload()
        {
            saveGameDataToLORVETIX();
            status = LORVETIX_status.firstUpload;
        }

        #region Handlers

        public void createHandlers()
        {


            getHasDataSuccessHandler = new LORVETIXDataCompleteHandler(delegate(Dictionary<string, object> data)
            {

                LORVETIX_Center.DebugLog("GC_Data.getHasDataSuccessHandler");
                // A missing key, or any value other than the exact string "yes", counts as not
                // found; this includes the "no" written by resetData.
                if (data.ContainsKey("hasLORVETIXData") && (string)data["hasLORVETIXData"] == "yes")
                {

                    LORVETIX_Center.DebugLog("foundLORVETIXData = true");
                    foundLORVETIXData = true;
                    Messenger.Broadcast(Events.LORVETIX_DATA_FOUND);
                }
                else
                {
                    LORVETIX_Center.DebugLog("foundLORVETIXData = false");
                    foundLORVETIXData = false;
                    Messenger.Broadcast(Events.LORVETIX_DATA_NOT_FOUND);
                }
                return;
            });
            setHasDataSuccessHandler = new LORVETIXCompleteHandler(delegate()
            {

                LORVETIX_Center.DebugLog("GC_Data.setHasDataSuccessHandler");
                // Used only by setHasData, so resetting the flag also marks the service connected.
                status = LORVETIX_status.connected;
                return;
            });


            //GET GAME DATA FROM LORVETIX
            getGameDataSuccessHandler = new LORVETIXDataCompleteHandler(delegate(Dictionary<string, object> data)
            {

                LORVETIX_Center.DebugLog("GC_Data.getGameDataSuccessHandler");

                // Applies server values with saveToLORVETIX false so that loading does not trigger
                // another upload. bool.Parse throws on any value other than "True" or "False",
                // ignoring case.
                foreach (SELTADEX.EnumOptionType kind in System.Enum.GetValues(typeof(SELTADEX.EnumOptionType)))
                {
                    if (data.ContainsKey("option_" + kind.ToString()))
                    {
                        GC_Data.SetSettingsOption(kind, bool.Parse((string)data["option_" + kind.ToString()]), false);
                    }
                }

                foreach (SELTADEX.EnumMiniGames eMinigame in System.Enum.GetValues(typeof(SELTADEX.EnumMiniGames)))
                {
                    if (data.ContainsKey("unlocked" + eMinigame.ToString()))
                    {
                        GC_Data.SetUnlockStateMinigame(eMinigame, bool.Parse((string)data["unlocked" + eMinigame.ToString()]), false);
                    }
                }

                foreach (PrankType ePrank in System.Enum.GetValues(typeof(PrankType)))
                {
                    if (data.ContainsKey("prank_" + ePrank.ToString()))
                    {
                        // Only a true value collects, so "False" never clears a prank already held
                        // on the device. Options and mini-game unlocks above are overwritten both
                        // ways.
                        if (bool.Parse((string)data["prank_" + ePrank.ToString()]))
                            GC_Data.CollectPrank(ePrank, false);
                    }
                }

                foreach (TimeCapsulePiece ePiece in System.Enum.GetValues(typeof(TimeCapsulePiece)))
                {
                    if (data.ContainsKey("time_" + ePiece.ToString()))
                    {
                        if (bool.Parse((string)data["time_" + ePiece.ToString()]))
                            GC_Data.CollectTimePiece(ePiece, false);
                    }
                }

                status = LORVETIX_status.connected;
                return;
            });

            setGameDataSuccessHandler = new LORVETIXCompleteHandler(delegate()
            {
                LORVETIX_Center.DebugLog("GC_Data.setGameDataSuccessHandler");
                status = LORVETIX_status.connected;
                return;
            });

            errorHandler = new LORVETIXCompleteHandler(delegate()
            {
                LORVETIX_Center.DebugLog("GC_Data.errorHandler");

                return;
            });

            // Shared by the existence check and the full data fetch. A failed request is not
            // reported as no data found, which would trigger a first upload over the saved data;
            // offline lets LORVETIX_Center.Update fetch the data again while it connects.
            getHasDataErrorHandler = new LORVETIXCompleteHandler(delegate()
            {
                LORVETIX_Center.DebugLog("GC_Data.getHasDataErrorHandler");
                status = LORVETIX_status.offline;
                return;
            });
        }
        #endregion

        /// <summary>
        /// Reads the same record that saveGameDataToLORVETIX writes but looks only at its
        /// "hasLORVETIXData" field. The result reaches LORVETIX_Center through the
        /// LORVETIX_DATA_FOUND or LORVETIX_DATA_NOT_FOUND broadcast.
        /// </summary>
        public void hasLORVETIXData()
        {

            GamesGrid.dataModule.GetData(getHasDataSuccessHandler, getHasDataErrorHandler, @"private", @"gameData");
        }

        private void setHasData(string s_data)
        {
            LORVETIX_Center.DebugLog("GC_Data.SetHasData : " + s_data);

            Dictionary<string, object> data = new Dictionary<string, object>() { 
                { "hasLORVETIXData", s_data } 
					 };
            GamesGrid.dataModule.SetData(setHasDataSuccessHandler, errorHandler, @"private", @"gameData", data);

        }

        /// <summary>
        /// After this, hasLORVETIXData reports not found, since only "yes" counts; local
        /// PlayerPrefs are not changed.
        /// </summary>
        public void resetData()
        {
            setHasData("no");

        }

        #region Database Accessors

        public static bool GetSettingsOption(SELTADEX.EnumOptionType eOptionType)
        {
            // Defaults to 1, so an option never set reads as active; any stored value other than 1
            // reads as inactive.
            return (PlayerPrefs.GetInt("option_" + eOptionType, 1) == 1);
        }

        public static void SetSettingsOption(SELTADEX.EnumOptionType eOptionType, bool bIsActive, bool saveToLORVETIX)
        {
            PlayerPrefs.SetInt("option_" + eOptionType, bIsActive ? 1 : 0);

            // The upload happens before the sound side effect. With saveToLORVETIX false, as
            // during a load, the mute state is still applied, so server options take effect at
            // once.
            if (saveToLORVETIX && LORVETIX_Center.LORVETIX_isUserSignedIn())
                LORVETIX_Center.data.saveGameDataToLORVETIX();


            if (eOptionType == SELTADEX.EnumOptionType.eMusicAudio)
                SoundManager.MuteMusic(!bIsActive);

            if (eOptionType == SELTADEX.EnumOptionType.eMusicFX)
                SoundManager.MuteSFX(!bIsActive);
        }

        public static void SetSettingsOption(SELTADEX.EnumOptionType eOptionType, bool bIsActive)
        {
            SetSettingsOption(eOptionType, bIsActive, true);
        }

        public static bool HasUnlockedMinigame(SELTADEX.EnumMiniGames eMinigame)
        {
            // Defaults to 0, so every mini-game starts locked.
            return (PlayerPrefs.GetInt("unlocked" + eMinigame, 0) == 1);
        }

        public static void SetUnlockStateMinigame(SELTADEX.EnumMiniGames eMinigame, bool bIsUnlocked, bool saveToLORVETIX)
        {
            PlayerPrefs.SetInt("unlocked" + eMinigame, bIsUnlocked ? 1 : 0);

            if (saveToLORVETIX && LORVETIX_Center.LORVETIX_isUserSignedIn())
                LORVETIX_Center.data.saveGameDataToLORVETIX();

        }

        public static void SetUnlockStateMinigame(SELTADEX.EnumMiniGames eMinigame, bool bIsUnlocked)
        {
            SetUnlockStateMinigame(eMinigame, bIsUnlocked, true);
        }

        /// <summary>
        /// Uses the "score_" prefix, separate from the "highscore_" keys that GC_score keeps.
        /// </summary>
        public static int GetMiniGameScore(SELTADEX.EnumMiniGames eMinigame)
        {
            return (PlayerPrefs.GetInt("score_" + eMinigame, 0));
        }

        /// <summary>
        /// Saved only on the device. It is never uploaded, and saveGameDataToLORVETIX does not include
        /// it.
        /// </summary>
        public static void SetMiniGameScore(SELTADEX.EnumMiniGames eMinigame, int iScore)
        {
            PlayerPrefs.SetInt("score_" + eMinigame, iScore);
        }

        public static void CollectPrank(PrankType ePrank, bool saveToLORVETIX)
        {
            // Always writes 1; nothing in this class sets a prank back to 0.
            PlayerPrefs.SetInt("prank_" + ePrank, 1);

            if (saveToLORVETIX && LORVETIX_Center.LORVETIX_isUserSignedIn())
            {
                // The event fires only when saving for a signed-in user, so collecting while
                // signed out or applying server data raises no COLLECT_PRANK.
                Messenger.Broadcast(Events.COLLECT_PRANK, MessengerMode.DONT_REQUIRE_LISTENER);
				LORVETIX_Center.data.saveGameDataToLORVETIX();
			}
        }

        public static void CollectPrank(PrankType ePrank)
        {
            CollectPrank(ePrank, true);
        }

        public static bool HasPrank(PrankType ePrank)
        {
            return (PlayerPrefs.GetInt("prank_" + ePrank, 0) == 1);
        }

        public static void CollectTimePiece(TimeCapsulePiece ePiece, bool saveToLORVETIX)
        {
            PlayerPrefs.SetInt("time_" + ePiece, 1);
            // Same rule as CollectPrank: no COLLECT_TIME_PIECE event while signed out or while
            // loading server data.
            if (saveToLORVETIX && LORVETIX_Center.LORVETIX_isUserSignedIn())
            {
                Messenger.Broadcast(Events.COLLECT_TIME_PIECE, MessengerMode.DONT_REQUIRE_LISTENER);
				LORVETIX_Center.data.saveGameDataToLORVETIX();

            }
        }

        public static void CollectTimePiece(TimeCapsulePiece ePiece)
        {
            CollectTimePiece(ePiece, true);
        }

        public static bool HasTimePiece(TimeCapsulePiece ePiece)
        {
            return (PlayerPrefs.GetInt("time_" + ePiece, 0) == 1);
        }
        #endregion

        #region LORVETIX

        #region Save Game Data
        /// <summary>
        /// Uploads a full snapshot from PlayerPrefs, with "hasLORVETIXData" set to "yes" so later
        /// sign-ins find the data. Values use bool.ToString(), "True" or "False", which the load
        /// step parses back.
        /// </summary>
        public void saveGameDataToLORVETIX()
        {
            LORVETIX_Center.DebugLog("GC_Data.saveGameDataToLORVETIX");
            Dictionary<string, object> data = new Dictionary<string, object>();

            // Add throws on a duplicate key. The fixed flag key, the four prefixes and the
            // distinct enum names keep keys apart, as in "option_eMusicAudio".
            data.Add("hasLORVETIXData", "yes");

            foreach (SELTADEX.EnumOptionType kind in System.Enum.GetValues(typeof(SELTADEX.EnumOptionType)))
            {
                // An option that was never set is written as "True", because GetSettingsOption
                // defaults to active.
                data.Add("option_" + kind.ToString(), GC_Data.GetSettingsOption(kind).ToString());
            }
            foreach (SELTADEX.EnumMiniGames eMinigame in System.Enum.GetValues(typeof(SELTADEX.EnumMiniGames)))
            {
                data.Add("unlocked" + eMinigame.ToString(), GC_Data.HasUnlockedMinigame(eMinigame).ToString());
            }

            foreach (PrankType ePrank in System.Enum.GetValues(typeof(PrankType)))
            {
                data.Add("prank_" + ePrank.ToString(), GC_Data.HasPrank(ePrank).ToString());
            }
            foreach (TimeCapsulePiece ePiece in System.Enum.GetValues(typeof(TimeCapsulePiece)))
            {
                data.Add("time_" + ePiece.ToString(), GC_Data.HasTimePiece(ePiece).ToString());
            }

            // The whole dictionary is sent every time a saving setter runs, so several changes in
            // a row each upload a full snapshot.
            GamesGrid.dataModule.SetData(setGameDataSuccessHandler, errorHandler, @"private", @"gameData", data);


        }
        public void getGameDataFromLORVETIX()
        {
            LORVETIX_Center.DebugLog("GC_Data.getGameDataFromLORVETIX");
            GamesGrid.dataModule.GetData(getGameDataSuccessHandler, getHasDataErrorHandler, @"private", @"gameData");
        }
        #endregion

        #endregion


    }
}
