/*
 * Scene-wide singleton holding the controllers and character nav agents that other components
 * reach through Singleton<SchoolSceneManager>.Instance. SetupReferences gathers them in Awake when
 * the loaded level is "Corridor - expanded", ignoring case, and again whenever build index 1
 * loads. It also pauses and unpauses the game through Time.timeScale and AudioListener.pause, and
 * it holds progress values such as lastLoadedLevelName between scenes.
 */
using UnityEngine;
using System.Collections;

public class SchoolSceneManager : Singleton<SchoolSceneManager> {
	public CutsceneController cutsceneController;
	public CameraController camController;
	public NavigationController navController;
	public WaypointController waypointController;
	public School.DetentionController detentionController;
	public CharacterPositionController characterPositionController;
	public CollectableController collectableController;
	
	public NavAgentController mitchellNavController;
	public NavAgentController beckyNavController;
	public NavAgentController templetonNavController;
	public NavAgentController abercrombieNavController;
	public NavAgentController willNavController;
	
	public CheatMenuController cheatMenuController;
	
	/// <summary>
	/// Read and cleared by CharacterPositionController to pick the post-minigame positions; any
	/// value other than the four minigame names leads to the intro.
	/// </summary>
	public string lastLoadedLevelName;
	
	public bool hasUserVisitedAssembly = false;
	
	// === TEMP ACCESS ===
	public Transform tempPlayerTF;
	
	protected SchoolSceneManager() {}
	
	private void Awake()
	{
		Debug.Log("SchoolSceneManager::AWAKE");
		
		// Covers starting play directly in the corridor scene; OnLevelWasLoaded covers loads that
		// happen later.
		if(string.Equals(Application.loadedLevelName, "Corridor - expanded", System.StringComparison.InvariantCultureIgnoreCase))
		{
			SetupReferences();
		}
		
		AddListeners();
	}
	
	private void AddListeners()
	{
		Messenger.AddListener(Events.GAME_PAUSE, HandlePause);
		Messenger.AddListener(Events.GAME_UNPAUSE, HandleUnpause);
	}
	
	private void OnDestroy()
	{
		RemoveListeners();
	}
	
	private void RemoveListeners()
	{
		Messenger.RemoveListener(Events.GAME_PAUSE, HandlePause);
		Messenger.RemoveListener(Events.GAME_UNPAUSE, HandleUnpause);
	}
	
	private void HandlePause()
	{
		// A time scale of 0 freezes scaled updates and WaitForSeconds coroutines, such as the
		// two-second minigame delays, until unpause restores it to 1.
		Time.timeScale = 0;
		AudioListener.pause = true;
	}
	
	private void HandleUnpause()
	{
		Time.timeScale = 1;
		AudioListener.pause = false;
	}
	
	void OnEnable()
	{
	}
	
	private void OnDisable()
	{
	
	}
	
	/// <summary>
	/// level is the build index of the loaded scene; references are refreshed only for index 1.
	/// </summary>
	void OnLevelWasLoaded(int level) {
        // Set us up!!
		if(level == 1) {
			
			// Do it now!
				SetupReferences();
		}
    }
	
	private IEnumerator WaitForSceneToLoad()
	{
		yield return new WaitForEndOfFrame();
		SetupReferences();
	}
	
	private void SetupReferences()
	{
		// Each tag must be on an object in the loaded scene; FindGameObjectWithTag returns null
		// otherwise, and reading transform or calling GetComponent then throws.
		tempPlayerTF = GameObject.FindGameObjectWithTag("Player-Mitchell").transform;
		// FindObjectOfType returns one active instance of the type, or null when the scene has
		// none.
		detentionController = FindObjectOfType(typeof(School.DetentionController)) as School.DetentionController;
		camController = FindObjectOfType(typeof(CameraController)) as CameraController;
		navController = FindObjectOfType(typeof(NavigationController)) as NavigationController;
		waypointController = FindObjectOfType(typeof(WaypointController)) as WaypointController;
		characterPositionController = FindObjectOfType(typeof(CharacterPositionController)) as CharacterPositionController;
		collectableController = FindObjectOfType(typeof(CollectableController)) as CollectableController;
		
		mitchellNavController = GameObject.FindGameObjectWithTag("Player-Mitchell").GetComponent<NavAgentController>();
		beckyNavController = GameObject.FindGameObjectWithTag("Player-Becky").GetComponent<NavAgentController>();
		templetonNavController = GameObject.FindGameObjectWithTag("Player-Templeton").GetComponent<NavAgentController>();
		abercrombieNavController = GameObject.FindGameObjectWithTag("Player-Abercrombie").GetComponent<NavAgentController>();
		willNavController = GameObject.FindGameObjectWithTag("Player-Will").GetComponent<NavAgentController>();
		
		cutsceneController = FindObjectOfType(typeof(CutsceneController)) as CutsceneController;
		cheatMenuController = FindObjectOfType(typeof(CheatMenuController)) as CheatMenuController;
	}
}
