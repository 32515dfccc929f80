/*
 * Runs one round of the hero game. Awake publishes this object as Globals.g_mainLoop and
 * subscribes to swipes, which pass straight to the hero. Start resets the score and inflatometer,
 * shows the how-to screen and a pause, and enters kShowingHowToPlayAtStart; hiding the screen then
 * starts the 3-2-1 countdown. SetState sets Time.timeScale, and pausing saves the earlier state
 * for HandleUnpause to restore.
 */
using UnityEngine;

namespace Whoopie
{
public class MainLoop : MonoBehaviour {

	public GameObject mainCam;

	public GameObject inGameUI;
	public WhoopieCam whoopieCam;

	public float score;
	public float inflatometer;


	[SerializeField]
	public GameState gameState;

	private float stateTimer;

	public WhoopieCushion whoopie;
	public ChasingWill chasingWill;

	public GameState prePausedState;


	[SerializeField]
	private GameObject floatyScorePrefab;

	public int scoreFlashAmount ;


	public bool done321;
    public bool beckyTurned ;

    
	void Awake()
	{
		this.inGameUI.SetActive(true);
		// Assigned in Awake so that triggers and UI handlers on other objects find it through
		// Globals.g_mainLoop.
		Globals.g_mainLoop = this;

		AddListeners();

	}
	
	void AddListeners()
	{
		Messenger.AddListener(AiNoCorridorEvents.SWIPE_LEFT, HandleSwipeLeft);
		Messenger.AddListener(AiNoCorridorEvents.SWIPE_RIGHT, HandleSwipeRight);
		
	}
	
	
	void OnDestroy()
    {
        RemoveListeners();
    }
	void RemoveListeners()
	{
		Messenger.RemoveListener(AiNoCorridorEvents.SWIPE_LEFT, HandleSwipeLeft);
		Messenger.RemoveListener(AiNoCorridorEvents.SWIPE_RIGHT, HandleSwipeRight);

	}
	
	
    void HandleSwipeLeft()
    {
		whoopie.HandleSwipeLeft();

    }
	
    void HandleSwipeRight()
    {
		Gardadex_Utils.Log("Swipe Right");
        whoopie.HandleSwipeRight();

    }
	
	public void PlayerGotPowerup()
	{
	}

	public void PlayerHitObstacle()
	{
		this.mainCam.GetComponent<BoomShake>().StartShake();

		// Each hit drains 0.1, so from the 1.0 set in Start, three hits leave 0.7 on the value
		// bar.
		inflatometer -=0.1f;
		
		
		SELTADEX.UIController.SetMiniGameValueBar(inflatometer);


		// The hero updates its clinger count first, so ChasingWill and the camera read the new
		// number when they recalculate.
		whoopie.HitObstacle();

		chasingWill.ClingingWillAddedOrRemoved();
		whoopieCam.UpdateNumberOfClingers();
		
	}

	// Use this for initialization
	void Start () {
	
		Gardadex_Utils.Log("MainLoop - Start");
		this.inflatometer = 1.0f;
		this.score = 0;
		this.done321 = false;
		SELTADEX.UIController.ShowMiniGameScreen(SELTADEX.EnumMiniGames.eRideLikeTheWind);

		SELTADEX.UIController.SetMiniGameValueBar(inflatometer);
		
		Gardadex_Utils.Log("MainLoop - SHOW HOW TO");
		Messenger.Broadcast(Events.SHOW_HOW_TO_SCREEN, MessengerMode.DONT_REQUIRE_LISTENER);
		Messenger.Broadcast(Events.GAME_PAUSE);
		
		// kShowingHowToPlayAtStart has no case in SetState, so the time scale stays as it is until
		// the countdown sets it to 1.
		SetState(GameState.kShowingHowToPlayAtStart);


	}


	void SetObstacleTypeValues()
	{

	}



	public void AddScore(float howMuch)
	{
		score += howMuch;

		// The UI gets the score truncated, so a total of 11.2 shows as 11.
		SELTADEX.UIController.SetMiniGameScore(SELTADEX.EnumMiniGames.eRideLikeTheWind, (int)score);
	}

	public void AddFloatyScore(int whichScore, Vector3 where, Vector3 speed)
	{
		Transform tr = PathologicalGames.PoolManager.Pools["FloatyScores"].Spawn(floatyScorePrefab.transform);
		
		tr.GetComponent<FloatyScore>().StartFloatyScore(where, new Vector3(speed.x, 0, speed.z),  FloatyScore.FloatyScoreType.kNeg_100);
		
	}

	public void HandleHideHowToPlay()
	{
		if (gameState == GameState.kShowingHowToPlayAtStart)
		{
			// first time, so start the game
			SetState(GameState.kDoing321);
		}
		else
		{	// when first pausing, you could hit 'ok' without actaullly pausing
			Time.timeScale = 1.0f;
			
			// Only a paused game takes back its saved state.
			if (gameState == GameState.kPaused)
			{
				gameState = prePausedState;
			}
			
		}
	}
	
	public void HandleUnpause()
	{
		
		if (gameState == GameState.kPaused)
		{
			Time.timeScale = 1.0f;
			
			gameState = prePausedState;
		}
		
		
	}
	
	
	// Update is called once per frame
	void Update () 
	{
		// stateTimer stops while paused; SetState(kDoing321) zeroes it, and just over 2 seconds
		// later beckyTurned becomes true once.
		if (gameState != GameState.kPaused)
		{
			stateTimer += Time.deltaTime;
		}		
	
        if (gameState == Whoopie.GameState.kDoing321)
        {

            if (this.beckyTurned == false)
            {
                if (stateTimer > 2.0f)
                {
                    this.beckyTurned = true;
                }
            }
        }


	}


	



	public void SetState(GameState newState)
	{
		
        Gardadex_Utils.Log("MainLoop SetState " + newState.ToString());

		switch (newState)
		{
			case GameState.kPaused:
			{
				// The state is recorded before the assignment below overwrites it; calling this
				// while already paused records kPaused itself.
				prePausedState = this.gameState;
				Time.timeScale = 0.0f;
				break;
			}
			case GameState.kInPlay:
			{
				Time.timeScale = 1.0f;
				
				break;
			}
			case GameState.kDoing321:
			{
				this.done321 = true;
				stateTimer = 0;
				Messenger.Broadcast(Events.MINI_GAME_START_COUNTDOWN);
				Time.timeScale = 1.0f;
				break;
			}
		}
		
		
		this.gameState = newState;

	}
}

}
