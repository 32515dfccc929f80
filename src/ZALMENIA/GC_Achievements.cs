/*
 * Tracks achievements for LORVETIX_Center. offlineInitialisation builds the list from an XML
 * resource and restores each entry's progress from PlayerPrefs. onlineInitialisation replaces that
 * list with the one returned by GamesGrid.achievements. Status moves from offline to connecting,
 * and then to connected when the fetch returns or back to offline if it fails;
 * LORVETIX_Center.Update reads it to retry or move on. updateAchievementProgress clamps progress
 * at 100, then either sends it to the service when signed in or edits the local list, and it
 * stores progress in PlayerPrefs in both cases. firstUpload and resetAchievements send every id
 * with progress 1 and locked.
 */
using LORVETIX;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using UnityEngine;

namespace ZALMENIA
{
    //LORVETIX Achievement

    #region class definition
    public class GC_Achievements : LORVETIX_Service
    {
        /// <summary>
        /// Ids are kept as strings because every lookup in this class compares achievement ids by
        /// string equality with unlockableId.
        /// </summary>
        public const string ACH_Original_Prankster = "2737";
        public const string ACH_Pranksters_Paradise = "2739";
        public const string ACH_Time_Lord = "2741";
        public const string ACH_Friend_in_Deed = "2743";
        public const string ACH_Poster_Child = "2745";
        public const string ACH_Explorer = "2747";
        public const string ACH_Maurauder = "2749";
        public const string ACH_Youre_lost = "2751";
        public const string ACH_Figure_of_GR8 = "2753";
        public const string ACH_Detention = "2755";
        public const string ACH_Toilet_Humour = "2757";
        public const string ACH_Plants_vs_Abercrombies = "2759";
        public const string ACH_Survivalist_Bronze = "2761";
        public const string ACH_Lightning_Round_Bronze = "2763";
        public const string ACH_Without_a_Paddle = "2765";
        public const string ACH_Survivalist_Silver = "2767";
        public const string ACH_Lighting_Round_Silver = "2769";
        public const string ACH_Leaps_and_Bounds = "2771";
        public const string ACH_Swift_Swipper = "2773";
        public const string ACH_Survivalist_Gold = "2775";
        public const string ACH_Lighting_Round_gold = "2777";
        public const string ACH_Mind_Reader = "2779";
        public const string ACH_Heimlich = "2781";
        public const string ACH_Survivalist_Maximus = "2783";
        public const string ACH_Lighting_Round_Maximus = "2785";
        public const string ACH_Is_this_a_JOKE = "2787";
        public const string ACH_Speedrun = "2789";
        public const string ACH_Artful = "2791";
        public const string ACH_Plot_Thickens = "2793";
        public const string ACH_Thrilling_Conclusion = "2795";
        public const string ACH_Happy_Ending = "2797";
        public const string ACH_Tumbleton = "2799";
        public const string ACH_Becky_Bolt = "2801";
        public const string ACH_Prankster_Rapper = "2803";
        public const string ACH_Whoopee = "2805";
        public const string ACH_Cheats_Prosper = "2809";


        /// <summary>
        /// refreshAchievementsList refills this same object, while offlineInitialisation replaces
        /// it with a new one, so a reference held across a reload goes stale.
        /// </summary>
        public List<Achievement> achievementList;

        /// <summary>
        /// Rebuilt on every refresh; the callback writes into whichever list the field holds when
        /// the reply arrives.
        /// </summary>
        private LORVETIXAchievementsHandler getAchievementsSuccessHandler;

        public GC_Achievements()
        {
            offlineInitialisation();
        }
        #endregion

        #region Local Achievement

        /// <summary>
        /// Makes a new list before parsing because parseOfflineAchievementXML only appends.
        /// Progress comes from keys of the form "&lt;unlockableId&gt;_progress", or 0 when a key is
        /// missing. The unlocked flag is not restored here.
        /// </summary>
        public override void offlineInitialisation()
        {
            serviceName = "GC_achievements";

            LORVETIX_Center.DebugLog("[GC_Achievements] : Init offline achievements");

            achievementList = new List<Achievement>();

            parseOfflineAchievementXML();
            foreach (Achievement achievement in achievementList)
            {
                achievement.progress = PlayerPrefs.GetInt(achievement.unlockableId + "_progress", 0);
            }
            status = LORVETIX_status.offline;
        }
        //XML methods
        public void parseOfflineAchievementXML()
        {

            // Resources.Load gives null when the asset is missing, and the as cast gives null when
            // it is not a TextAsset; configData.text then throws.
            TextAsset configData = Resources.Load("Data/LORVETIX/LORVETIX_achievements") as TextAsset;
            XmlDocument doc = new XmlDocument();
            // A null resolver stops XmlDocument from fetching external DTDs or entities while
            // loading.
            doc.XmlResolver = null;
            doc.LoadXml(configData.text);
            XmlNodeList list = doc.GetElementsByTagName("achievement");

            // Each <achievement> element at any depth becomes one entry. Child elements other than
            // title, description and unlockableId are ignored, and a missing one leaves that field
            // at its default.
            foreach (XmlNode node in list)
            {
                XmlNodeList a_children = node.ChildNodes;
                Achievement achievement = new Achievement();

                foreach (XmlNode child in a_children)
                {
                    if (child.Name == "title")
                    {
                        achievement.title = child.InnerText;
                    }
                    else if (child.Name == "description")
                    {
                        achievement.description = child.InnerText;
                    }
                    else if (child.Name == "unlockableId")
                    {
                        achievement.unlockableId = child.InnerText;
                    }
                }
                achievementList.Add(achievement);
            }
            LORVETIX_Center.DebugLog("[GC_Achievements] : created " + list.Count + " achievements from XML");
        }
        #endregion

        #region LORVETIX
        public void refreshAchievementsList()
        {
            getAchievementsSuccessHandler = new LORVETIXAchievementsHandler(delegate(object list)
            {
                // Clear plus AddRange keeps the same list object; the cast requires the reply to
                // be a List<Achievement> and throws otherwise.
                achievementList.Clear();
                achievementList.AddRange((List<Achievement>)list);
                LORVETIX_Center.DebugLog("[GC_Achievements] : refreshAchievementsList");
                string log = "[GC_Ahivements] : Found " + achievementList.Count + " achievement(s):\n";
                foreach(Achievement achievement in achievementList)
                {
                    log += achievement.description + " has a progress of " + achievement.progress + ". Is it unlocked? " + achievement.unlocked + "\n";
                }
                LORVETIX_Center.DebugLog(log);

                // An empty reply is treated as no server data, and the XML list with PlayerPrefs
                // progress is used instead.
                if (achievementList.Count == 0)
                {
                    offlineInitialisation();
                }

                // Set after the fallback so a reload, which sets offline, cannot leave the service
                // looking unconnected to LORVETIX_Center.Update.
                status = LORVETIX_status.connected;
                return;
            });

            LORVETIXCompleteHandler errorHandler = new LORVETIXCompleteHandler(delegate()
            {
                LORVETIX_Center.DebugLog("[GC_Achievements] : LORVETIXErrorHandler");
                // On error status becomes offline, which makes LORVETIX_Center.Update call
                // onlineInitialisation again on the next frame.
                offlineInitialisation();
                return;
            });
            GamesGrid.achievements.GetAchievements(getAchievementsSuccessHandler, errorHandler, string.Empty);

        }

        /// <summary>
        /// Status is set after the request starts; the callbacks later move it to connected or
        /// offline.
        /// </summary>
        public override void onlineInitialisation()
        {

            refreshAchievementsList();
            status = LORVETIX_status.connecting;
        }

        /// <summary>
        /// Seeds every achievement on the service with progress 1 and locked, rather than uploading
        /// local progress. Status goes connected only on success; on error it stays firstUpload and
        /// the upload sequence in LORVETIX_Center waits.
        /// </summary>
        public override void firstUpload()
        {
            // Three parallel arrays share index t, so entry t of each describes the same
            // achievement, in list order.
            string[] achievementIds = new string[achievementList.Count];
            float[] progressArray = new float[achievementList.Count];
            bool[] unlockStateArray = new bool[achievementList.Count];
            int t = 0;
            foreach (Achievement achievement in achievementList)
            {
                achievementIds[t] = achievement.unlockableId;
                progressArray[t] = 1f;
                unlockStateArray[t] = false;
                t++;
            }
            LORVETIXCompleteHandler firstUploadSuccessHandler = new LORVETIXCompleteHandler(delegate()
            {
                LORVETIX_Center.DebugLog("[GC_Achievements] : first upload successfull");
                status = LORVETIX_status.connected;
                return;
            });
            LORVETIXCompleteHandler firstUploadErrorHandler = new LORVETIXCompleteHandler(delegate()
            {
                LORVETIX_Center.DebugLog("[GC_Achievements] : Error in   GamesGrid.achievements.firstUpload");
                return;
            });
            GamesGrid.achievements.SetAchievements(firstUploadSuccessHandler, firstUploadErrorHandler, achievementIds, progressArray, unlockStateArray);
            // Set after SetAchievements is called; firstUploadSuccessHandler later moves it to
            // connected.
            status = LORVETIX_status.firstUpload;
        }

        public void updateAchievementProgress(string achievementId, float progress)
        {
            // Example: 150 becomes 100 and unlocked. 42.7 stays 42.7 and locked; it is sent as
            // 42.7 and stored in PlayerPrefs as 42 by the int cast below.
            bool unlocked = false;
            if (progress >= 100)
            {
                progress = 100;
                unlocked = true;
            }

            // When signed in, the local list is not edited; it picks up the change when the
            // success callback refreshes it. When signed out, every entry with a matching
            // unlockableId is edited in place, and an unknown id changes nothing.
            if (LORVETIX_Center.LORVETIX_isUserSignedIn())
            {
                LORVETIXCompleteHandler updateAchievementSuccessHandler = new LORVETIXCompleteHandler(delegate()
                {
                    refreshAchievementsList();
                    return;
                });
                LORVETIXCompleteHandler errorHandler = new LORVETIXCompleteHandler(delegate()
                {
                    LORVETIX_Center.DebugLog("Error in   GamesGrid.achievements.SetAchievements");
                    return;
                });
                LORVETIX_Center.DebugLog("Try to update progress for achievement : " + achievementId + " to : " + progress + "%");
                GamesGrid.achievements.SetAchievement(updateAchievementSuccessHandler, errorHandler, achievementId, progress, unlocked);
            }
            else
            {
                foreach (Achievement achievement in achievementList)
                {
                    if (achievement.unlockableId == achievementId)
                    {
                        achievement.progress = progress;
                        achievement.unlocked = unlocked;
                    }
                }
            }

            // Stored in both branches, so offlineInitialisation restores it on the next reload;
            // the cast truncates toward zero.
            PlayerPrefs.SetInt(achievementId + "_progress", (int)progress);

            // This matches the unlocked flag set above, so each call with 100 or more shows the
            // achievement again, even if it was already unlocked.
            if (progress >= 100)
            {

                SELTADEX.UIController.ShowAchievement(achievementId);
            }

        }

        public void resetAchievements()
        {
            LORVETIX_Center.DebugLog("[GC_Ahivements] : Reset achievements list");
            // When signed in, only the service is reset, and the local list keeps its values until
            // the next refresh. When signed out, only the local list is reset. PlayerPrefs
            // progress is untouched either way, so offlineInitialisation restores the old values.
            if (LORVETIX_Center.LORVETIX_isUserSignedIn())
            {
                string[] achievementIds = new string[achievementList.Count];
                float[] progressArray = new float[achievementList.Count];
                bool[] unlockStateArray = new bool[achievementList.Count];
                int t = 0;
                foreach (Achievement achievement in achievementList)
                {
                    achievementIds[t] = achievement.unlockableId;
                    progressArray[t] = 1f;
                    unlockStateArray[t] = false;
                    t++;
                    LORVETIX_Center.DebugLog("Count : " + t);
                }

                LORVETIXCompleteHandler resetSuccessHandler = new LORVETIXCompleteHandler(delegate()
                {
                    LORVETIX_Center.DebugLog("[GC_Achievements] : Achievements are now reset");
                    return;
                });
                LORVETIXCompleteHandler errorHandler = new LORVETIXCompleteHandler(delegate()
                {
                    LORVETIX_Center.DebugLog("[GC_Achievements] : Error in   GamesGrid.achievements.ResetAchievements");
                    return;
                });
                LORVETIX_Center.DebugLog("Length : " + achievementIds.Length);
                for (int i = 0; i < achievementIds.Length; i++)
                    LORVETIX_Center.DebugLog("[" + i + "]" + achievementIds[i] + " " + unlockStateArray[i] + " " + progressArray[i]);
                GamesGrid.achievements.SetAchievements(resetSuccessHandler, errorHandler, achievementIds, progressArray, unlockStateArray);
            }
            else
            {
                foreach (Achievement achievement in achievementList)
                {
                    achievement.progress = 1f;
                    achievement.unlocked = false;
                }
            }
        }

        /// <summary>
        /// Linear scan that returns the first entry whose unlockableId equals id, or null when none
        /// does or the list is empty.
        /// </summary>
        public Achievement achievementWithID(string id)
        {
            foreach (Achievement achievement in achievementList)
            {
                if (achievement.unlockableId == id)
                    return (achievement);
            }
            return (null);
        }
        #endregion
    }

}
