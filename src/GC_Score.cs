/*
 * Keeps each mini-game's best score in PlayerPrefs and mirrors it in a dictionary of score
 * strings. That dictionary is uploaded whole to the "private"/"scores" record of
 * GamesGrid.dataModule. LORVETIX_Center drives it: the constructor starts it offline, and
 * onlineInitialisation builds the callbacks and fetches the server scores. The fetch callback
 * merges those scores into PlayerPrefs, keeping the higher value of each, and then sets connected.
 * setScoreForMiniGame raises the local best and, when signed in, the dictionary entry before
 * uploading. Server keys are used unchanged as PlayerPrefs keys, so they must follow
 * keyForMiniGame's naming.
 */
using System;
using System.Collections.Generic;
using LORVETIX;
using UnityEngine;
using ZALMENIA;

public class GC_score : ZALMENIA.LORVETIX_Service
{
	LORVETIXCompleteHandler setScoreSuccessHandler;
	LORVETIXDataCompleteHandler getScoresSuccessHandler;
	LORVETIXCompleteHandler errorHandler;
	
    /// <summary>
    /// Values are score strings; setScoreForMiniGame and the fetch callback cast them to string, so
    /// any other value type throws there.
    /// </summary>
    private Dictionary<string, object> LORVETIX_scores;


    public GC_score() {
        serviceName = "GC_Score";
        ZALMENIA.LORVETIX_Center.DebugLog("Create score object");
        offlineInitialisation();
        status = ZALMENIA.LORVETIX_status.offline;

    }


    public override void offlineInitialisation() {
        LORVETIX_scores = new Dictionary<string, object>();
    }


    /// <summary>
    /// There is nothing to upload, so it reports connected at once and LORVETIX_Center's upload
    /// sequence can finish.
    /// </summary>
    public override void firstUpload() {
        
        status = ZALMENIA.LORVETIX_status.connected;
    }


    public override void onlineInitialisation() {		
        // When signed out the status stays offline, so LORVETIX_Center.Update calls this again every
        // frame.
        if (ZALMENIA.LORVETIX_Center.LORVETIX_isUserSignedIn()) {
            ZALMENIA.LORVETIX_Center.DebugLog("GC_Score Online initialisation");
			createHandlers ();
            updateLocalScores();
	
            status = ZALMENIA.LORVETIX_status.connecting;
        }
    }

    /// <summary>
    /// Writes 0 for every mini-game key on the device only; the dictionary and the server record
    /// keep their values, so a later fetch can raise the scores back.
    /// </summary>
    public void resetLocalScores() {
        foreach (EnumMiniGames eMinigame in System.Enum.GetValues(typeof(EnumMiniGames)) ) {
            PlayerPrefs.SetInt(keyForMiniGame(eMinigame), 0);
        }
    }
	
	/// <summary>
	/// Must run before uploadGAPIscores or updateLocalScores, which pass these handlers to
	/// dataModule; only onlineInitialisation calls it here.
	/// </summary>
	public void createHandlers()
	{
		
		getScoresSuccessHandler = new LORVETIXDataCompleteHandler(delegate(Dictionary<string, object> data)
             {
			
			ZALMENIA.LORVETIX_Center.DebugLog("GC_Data.getScoreSuccessHandler");
			// Copies the reply, so later edits by setScoreForMiniGame change this dictionary and
			// not the caller's.
			LORVETIX_scores = new Dictionary<string,object>(data);
			printDictionnary();
			
			foreach(string key in LORVETIX_scores.Keys)
			{
				ZALMENIA.LORVETIX_Center.DebugLog("String : " + (string)LORVETIX_scores[key]);
				int score;
				// Values that don't parse are skipped. Server keys are written straight into
				// PlayerPrefs, which matches keyForMiniGame; a server value only raises the local
				// score, as setScoreForMiniGame does.
				bool worked = Int32.TryParse((string)LORVETIX_scores[key], out score);
				if(worked && score > PlayerPrefs.GetInt(key)){
                    PlayerPrefs.SetInt(key, score);
				}
			}			
			 
             status = ZALMENIA.LORVETIX_status.connected;
             return;
         });
		
		setScoreSuccessHandler = new LORVETIXCompleteHandler(delegate()
                                               {
			
			ZALMENIA.LORVETIX_Center.DebugLog("GC_Data.setScoreSuccessHandler");
            
			return;
		});
		
		// Only logs and leaves status as it was, so a failed fetch keeps the service at connecting
		// and a failed upload changes nothing.
		errorHandler = new LORVETIXCompleteHandler(delegate()
                                     {
			
			ZALMENIA.LORVETIX_Center.DebugLog("GC_Data.errorHandler");
			
			return;
		});
	}

    public void setScoreForMiniGame(int score, EnumMiniGames miniGameType) {

        if (ZALMENIA.LORVETIX_Center.LORVETIX_isUserSignedIn()) {
            // A missing entry always counts as new; otherwise the stored string is parsed and
            // compared. For example, with "120" stored, a score of 150 stores "150" and uploads,
            // while 90 changes nothing here.
            if (!LORVETIX_scores.ContainsKey(keyForMiniGame(miniGameType)) || score > int.Parse((string)LORVETIX_scores[keyForMiniGame(miniGameType)])) {
                LORVETIX_scores[keyForMiniGame(miniGameType)] = score.ToString();

                // Send data to LORVETIX
                uploadGAPIscores();
            }
        }

        // Runs whether or not the user is signed in; PlayerPrefs.GetInt gives 0 for a missing key,
        // so the first positive score is stored.
        if (score > PlayerPrefs.GetInt(keyForMiniGame(miniGameType))) {
            PlayerPrefs.SetInt(keyForMiniGame(miniGameType), score);
        }
    }

    public void uploadGAPIscores() {
        if (ZALMENIA.LORVETIX_Center.LORVETIX_isUserSignedIn()) {

            ZALMENIA.LORVETIX_Center.DebugLog("Send scores to LORVETIX");
            printDictionnary();

            GamesGrid.dataModule.SetData(setScoreSuccessHandler, errorHandler, "private", "scores", LORVETIX_scores);
        } else
            ZALMENIA.LORVETIX_Center.DebugLog("Not connected to LORVETIX");
    }

    public void updateLocalScores() {
        GamesGrid.dataModule.GetData(getScoresSuccessHandler, errorHandler, "private", "scores");
    }

    //access method
    public int scoreForMiniGame(EnumMiniGames miniGameType) {
        return PlayerPrefs.GetInt(keyForMiniGame(miniGameType));
    }

    /// <summary>
    /// Every enum value not listed shares the key "unknown_minigame".
    /// </summary>
    public string keyForMiniGame(EnumMiniGames miniGameType) {
        switch (miniGameType) {
        case EnumMiniGames.AINOCORRIDOR:
            return "highscore_AiNoCorridor";
        case EnumMiniGames.PINBALL:
            return "highscore_Pinball";	
        case EnumMiniGames.RAPBATTLE:
            return "highscore_RapBattle";	
        case EnumMiniGames.WHOOPIE:
            return "highscore_Whoopie";			
        default: 
            return "unknown_minigame";
        }
    }

    public void printDictionnary() {
        foreach (string key in LORVETIX_scores.Keys) {
            ZALMENIA.LORVETIX_Center.DebugLog(key + " -> " + LORVETIX_scores[key]);
        }
    
    }
}
