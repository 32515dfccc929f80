/*
 * Holds the message names that cutscene classes broadcast and listen for through Messenger.
 */
using UnityEngine;

public class CutsceneEvents : MonoBehaviour {

	public static string START_CUTSCENE_QUEUE = 	"START_CUTSCENE_QUEUE";
	public static string END_CUTSCENE_QUEUE = 		"END_CUTSCENE_QUEUE";
	public static string START_CUTSCENE = 			"START_CUTSCENE";
	public static string END_CUTSCENE = 			"END_CUTSCENE";
}
