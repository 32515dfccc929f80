/*
 * Plays the minigame's sound: one-shot effects, a single voice channel for spoken lines, looping
 * background music and a looping siren driven by panic level. Awake publishes the instance through
 * Globals.g_sfxController so other scripts can call its Handle methods directly. Start creates
 * three AudioSources on this object and subscribes to jump, countdown and game-over messages.
 * Every playback path first checks a music or effects setting in DataStorage and scales volume by
 * globalVolume. Clip arrays are sampled uniformly, voice lines are dropped rather than queued
 * while another is playing, and Update fires a tannoy line or bell whenever its timer runs out.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

namespace AiNoCorridor {
public class SFXController : MonoBehaviour {

	/// <summary>
	/// Minimum seconds the siren must stay in its current state before UpdatePanicSound may toggle
	/// it, so panic hovering around the threshold doesn't flick it on and off.
	/// </summary>
	const float kMinTimeInPanicState = 0.5f;

    [SerializeField] private float bgMusicVolume = 0.4f;

	[SerializeField] AudioClip bgMusic;

	[SerializeField] private  AudioClip[] metalHit;
	[SerializeField] private float metalHitVol = 1f;

	[SerializeField] private  AudioClip startSound;
	[SerializeField] private float startSoundVol = 1f;

	[SerializeField] private AudioClip endGameSound;

	[SerializeField] private  AudioClip jumpSound;
	[SerializeField] private float jumpSoundVol = 1f;

	[SerializeField] private  AudioClip landSound;
	[SerializeField] private float landSoundVol = 1f;

	[SerializeField] private AudioClip panicSiren;
	/// <summary>
	/// With no initializer this is 0 unless set in the inspector, which leaves the siren silent.
	/// </summary>
	[SerializeField] private float panicVolume;

	[SerializeField] private AudioClip beckyDodge;
	[SerializeField] private float beckyDodgeVol = 1f;

	[SerializeField] private  AudioClip[] gotAllRabbits;
	[SerializeField] private float gotAllRabbitsVol = 1f;

	[SerializeField] private  AudioClip[] iceCrash;
	[SerializeField] private float iceCrashVol = 1f;

	[SerializeField] private AudioClip[] jumpSwish;
	[SerializeField] private float jumpSwishVol = 1f;

	[SerializeField] private AudioClip[] cabinetCrash;
	[SerializeField] private float cabinetCrashVol = 1f;

	[SerializeField] private  AudioClip[] beckyGasp;

	[SerializeField] private  AudioClip[] schoolBell;
	[SerializeField] private float schoolBellVol = 1f;

	[SerializeField] private  AudioClip[] doorOpen;
	[SerializeField] private float doorOpenVol = 1f;

	[SerializeField] private  AudioClip[] beckyPowerup;
	[SerializeField] private float beckyPowerupVol = 1f;

	[SerializeField] private  AudioClip[] beckyCollectible;
	[SerializeField] private float beckyCollectibleVol = 1f;

	[SerializeField] private AudioClip[] iceTyson;
	[SerializeField] private float iceTysonVol = 1f;

	[SerializeField] private AudioClip[] iceGrimshaw;
	[SerializeField] private float iceGrimshawVol = 1f;

	[SerializeField] private AudioClip[] iceSamia;
	[SerializeField] private float iceSamiaVol = 1f;

	[SerializeField] private AudioClip[] iceStephanie;
	[SerializeField] private float iceStephanieVol = 1f;

	[SerializeField] private AudioClip[] iceTwins;
	[SerializeField] private float iceTwinsVol = 1f;

	[SerializeField] private AudioClip[] nimrodSpeak;
	[SerializeField] private float nimrodSpeakVol = 1f;

	[SerializeField] private AudioClip[] murdochSpeak;
	[SerializeField] private float murdochSpeakVol = 1f;

	[SerializeField] private AudioClip[] hitDoorWall;
	[SerializeField] private float hitDoorWallVol = 1f;


	[SerializeField] private AudioClip[] genericImpact;
	[SerializeField] private float genericImpactVol = 1f;

	[SerializeField] private  AudioClip[] objectCrashNoises;
	[SerializeField] private float objectCrashNoisesVol = 1f;


	[SerializeField] private AudioClip[] hitPhotocopier;
	[SerializeField] private float hitPhotocopierVol = 1f;


	[SerializeField] private AudioClip[] hitPiano;
	[SerializeField] private float hitPianoVol = 1f;

	[SerializeField] private AudioClip powerupTrill;
	[SerializeField] private float powerupTrillVol = 1f;

	[SerializeField] private AudioClip[] hitWood;
	[SerializeField] private float hitWoodVol = 1f;


	[SerializeField] private AudioClip[] hitBooks;
	[SerializeField] private float hitBooksVol = 1f;

	[SerializeField] private AudioClip[] beckyVOCollideSounds; // for collisions where we don't have a specific sound clip asset.
	[SerializeField] private float beckyVOCollideSoundsVol = 1f;

	[SerializeField] private AudioClip[] tannoy;
	[SerializeField] private float tannoyVol = 1f;


	//probability constants:
    public int kChanceOfJumpComment;
    /// <summary>
    /// Each chance value n gives a 1-in-n roll through Random.Range(0, n) == 0; for example 4 means
    /// about a quarter of events, and 1 means every event.
    /// </summary>
    public int kChanceOfCrashComment;
    public int kChanceOfFrozenThingComment;

    // between these two values
    public float kMinTimeTilNextTannoy;
    /// <summary>
    /// Both bounds are used again after each announcement, so the gaps between announcements vary.
    /// </summary>
    public float kMaxTimeTilNextTannoy;

    /// <summary>
    /// One-shots and voice read this on every call, but the looping music and siren take it only
    /// once in Start, so changing it later leaves them unchanged.
    /// </summary>
    public float globalVolume = 0.5f;

    private float timeTilNextTannoy;

    // lack of temporal locality , i.e. if we jump now, jump again soon, then it isn't a fluke!
    public float kMinTimeBetweenJumpComments;
    /// <summary>
    /// Set to -1 in Start, so the first jump comment is only blocked if kMinTimeBetweenJumpComments
    /// exceeds the realtime since startup plus one.
    /// </summary>
    private float lastJumpSoundTime;

	/// <summary>
	/// Update adds frame time to the duration every frame, and UpdatePanicSound and MuteSfx reset
	/// it to 0 whenever the siren toggles.
	/// </summary>
	private bool panicSoundIsPlaying = false;
	private float panicSoundDuration = 0.0f;

	/// <summary>
	/// Only one voice line can sound at a time, because PlayVO won't start a clip while this source
	/// is playing.
	/// </summary>
	private AudioSource beckyVO;
	private AudioSource bgMusicSource;
	private AudioSource panicMusicSource;

	/// <summary>
	/// Awake runs before any Start, so other components can reach this controller from their own
	/// Start.
	/// </summary>
	void Awake () {	
		Globals.g_sfxController = this;
	}

	// Use this for initialization
	void Start () {
        // The first delay before an announcement; Update runs the countdown.
        timeTilNextTannoy = Gardadex_Utils.GetRandBetween(kMinTimeTilNextTannoy,
                                                      kMaxTimeTilNextTannoy);

		// Separate sources let voice, siren and music be started and stopped on their own, apart
		// from the one-shot effects.
		beckyVO = gameObject.AddComponent<AudioSource>();
		panicMusicSource = gameObject.AddComponent<AudioSource>();
		panicMusicSource.clip = panicSiren;
		panicMusicSource.loop = true;
		panicMusicSource.volume = panicVolume * globalVolume;

		bgMusicSource = gameObject.AddComponent<AudioSource>();
		bgMusicSource.volume = bgMusicVolume * globalVolume;
		bgMusicSource.clip = bgMusic;
		bgMusicSource.loop = true;

        // Music starts here only if the music setting is on; StartMusic can still begin it later.
        if(SELTADEX.DataStorage.GetSettingsOption(SELTADEX.EnumOptionType.eMusicAudio)) {
		    StartMusic();
        }  

		AddListeners();

        lastJumpSoundTime = -1.0f;
	}
	

	void StartPanic() {		
		panicMusicSource.Play();
	}

	public void StopPanic() {		
		panicMusicSource.Stop();
	}

	/// <summary>
	/// Acts only while the siren is on; zeroing the duration makes UpdatePanicSound wait another
	/// kMinTimeInPanicState before restarting it, unless StartSfx runs first.
	/// </summary>
	public void MuteSfx() {
		if( panicSoundIsPlaying ) {
			panicSoundIsPlaying = false;
			StopPanic();
			panicSoundDuration = 0.0f;
		}
	}

	/// <summary>
	/// Setting the duration to the minimum lets this UpdatePanicSound switch the siren at once,
	/// using the panic level read from the player's controller.
	/// </summary>
	public void StartSfx() {
		panicSoundDuration = kMinTimeInPanicState;
		UpdatePanicSound( Globals.g_mainLoop.becky.GetComponent<AiNoCorridorBeckyController>().panicLevel );		
	}

	public void StartMusic( ) {

		bgMusicSource.Play();
	}

	public void StopMusic() {
		bgMusicSource.Stop();
	}

	/// <summary>
	/// The 0.85 threshold decides on or off, but a change is allowed only once panicSoundDuration
	/// reaches kMinTimeInPanicState. Example: the siren starts at 0.9 and the duration resets to 0;
	/// if panic falls to 0.8 at 0.3 s nothing changes, and the first call at or after 0.5 s stops
	/// it. With the effects setting off, the call changes nothing.
	/// </summary>
	public void UpdatePanicSound(float panicLevel) {	

        if(SELTADEX.DataStorage.GetSettingsOption(SELTADEX.EnumOptionType.eMusicFX)) { 

            if( panicSoundDuration >= kMinTimeInPanicState ) {
            	// start the siren once panic level reaches 0.85, stop it when panic level falls below 0.85
                if(panicSoundIsPlaying ) {
                    if(panicLevel < 0.85f) {
                        panicSoundIsPlaying = false;
                        StopPanic();

                        panicSoundDuration = 0.0f;
                    }
                }
                else if( panicLevel >= 0.85f ) { 
                	panicSoundIsPlaying = true;
                    StartPanic();
                    panicSoundDuration = 0.0f;
                }    	 	
            }
        }
	}

	// Update is called once per frame
	void Update () {	 
		// Time.deltaTime is scaled by Time.timeScale, so the panic minimum is measured in game
		// time.
		panicSoundDuration += Time.deltaTime;

        // No announcements during the end sequence; the player's controller is looked up again
        // every frame.
        if(!Globals.g_mainLoop.becky.GetComponent<AiNoCorridorBeckyController>().isEndSequence) { 

            // When Approach returns true for the countdown toward zero, one announcement is
            // attempted and a fresh delay is drawn.
            if( Gardadex_Utils.Approach(ref timeTilNextTannoy,0,Time.deltaTime) ) {

                // The tannoy branch goes through the voice channel, so if a voice line is already
                // playing the announcement is lost and the timer still resets.
                if(Gardadex_Utils.GetRand(5) == 0) {
                    Play(schoolBell,schoolBellVol);
                }
                else {
                    PlayVO(tannoy,tannoyVol);
                }

                timeTilNextTannoy = Gardadex_Utils.GetRandBetween(kMinTimeTilNextTannoy,
                                                              kMaxTimeTilNextTannoy);
            }       
        }
	}

	void OnDestroy () {
		RemoveListeners();
	}

	void AddListeners () {
		Messenger.AddListener( AiNoCorridorEvents.PLAYER_JUMP_UP, HandleJumpUp ); 	
		Messenger.AddListener( AiNoCorridorEvents.PLAYER_JUMP_SIDEWAYS, HandleJumpSideways );
		Messenger.AddListener( AiNoCorridorEvents.PLAYER_LAND, HandleLand );

		Messenger.AddListener( Events.MINI_GAME_FINISH_COUNTDOWN, HandleStart );
		Messenger.AddListener( AiNoCorridorEvents.GAME_OVER_WIN, HandleGameOver );
		Messenger.AddListener( AiNoCorridorEvents.GAME_OVER_LOSE, HandleGameOver );
	}

    /// <summary>
    /// The impact clip always plays; the voice comment depends on a 1-in-kChanceOfCrashComment roll
    /// made first.
    /// </summary>
    public void HandleHitDoorWall() {
    	
    	if(UnityEngine.Random.Range(0,kChanceOfCrashComment) == 0) {
			PlayVO(genericImpact,genericImpactVol);    		
    	}

		Play(hitDoorWall,hitDoorWallVol); 
    }

    /// <summary>
    /// Volume gets a random 0.8 to 1.0 factor on each jump; e.g. 0.9 × jumpSwishVol 1 ×
    /// globalVolume 0.5 gives 0.45.
    /// </summary>
    public void HandlePlayerJump() {
		float randVolume = Gardadex_Utils.GetRandBetween(0.8f,1f);
		Play(jumpSwish,(randVolume * jumpSwishVol));
    }

  	public void HandlePlayerJumpLeftOrRight() {
		float randVolume = Gardadex_Utils.GetRandBetween(0.8f,1f);
		Play(jumpSwish,(randVolume * jumpSwishVol));
    }

	void RemoveListeners () {
		Messenger.RemoveListener( AiNoCorridorEvents.PLAYER_JUMP_UP, HandleJumpUp ); 	
		Messenger.RemoveListener( AiNoCorridorEvents.PLAYER_JUMP_SIDEWAYS, HandleJumpSideways );
		Messenger.RemoveListener( AiNoCorridorEvents.PLAYER_LAND, HandleLand );

		Messenger.RemoveListener( Events.MINI_GAME_FINISH_COUNTDOWN, HandleStart );
		Messenger.RemoveListener( AiNoCorridorEvents.GAME_OVER_WIN, HandleGameOver );
		Messenger.RemoveListener( AiNoCorridorEvents.GAME_OVER_LOSE, HandleGameOver );
	}

	void HandleGameOver() {		
	}

	public void HandlePlayerGotCollectible(AbstractObstacle.ObstacleType inType) {
		Play(beckyCollectible,beckyCollectibleVol);
	}

	/// <summary>
	/// The trill is a one-shot and always plays with effects on, but the voice line is skipped if
	/// another line is already playing.
	/// </summary>
	public void HandlePlayerGotPowerup(AbstractObstacle.ObstacleType inType) {		
		Play(powerupTrill,powerupTrillVol);
		PlayVO(beckyPowerup,beckyPowerupVol);
	}

	public void HandleGotAllCollectiblesInCorridor() {
		Play(gotAllRabbits,gotAllRabbitsVol);
	}

	public void HandleLoseGame() {		
		Play(schoolBell, schoolBellVol);
	}
	
	/// <summary>
	/// Picks the impact clip from the obstacle type on the hit object's parent, so hitObject must
	/// have a parent that carries AbstractObstacle. Ice types layer the iceCrash set with a second,
	/// type-specific set as two overlapping one-shots, and unlisted types fall back to the wood
	/// set. The crash comment roll comes after the impact.
	/// </summary>
	public void HandlePlayerHitObject( GameObject hitObject ) {

		switch( hitObject.transform.parent.gameObject.GetComponent<AbstractObstacle>().obstacleType ) {
			case AbstractObstacle.ObstacleType.kPiano:
				Play(hitPiano,hitPianoVol);
				break;
			case AbstractObstacle.ObstacleType.kBookPile:
				Play(hitBooks,hitBooksVol);
				break;
			case AbstractObstacle.ObstacleType.kChair:
			case AbstractObstacle.ObstacleType.kDesk:
				Play(hitWood,hitWoodVol);
				break;
			case AbstractObstacle.ObstacleType.kCopier:
				Play(hitPhotocopier,hitPhotocopierVol);
				break;
			case AbstractObstacle.ObstacleType.kFilingCabinet:
			case AbstractObstacle.ObstacleType.kLockers:
				Play(metalHit,metalHitVol);
				break;
			case AbstractObstacle.ObstacleType.kStoolAndBucket:
				Play(hitWood,hitWoodVol);
				break;
			case AbstractObstacle.ObstacleType.kIceMissGrimshaw:
				Play(iceCrash,iceCrashVol);
				Play(iceGrimshaw,iceGrimshawVol);
				break;
			case AbstractObstacle.ObstacleType.kIceTyson:
				Play(iceCrash,iceCrashVol);
				Play(iceTyson,iceTysonVol);
				break;
			case AbstractObstacle.ObstacleType.kIceTwins:
				Play(iceCrash,iceCrashVol);
				Play(iceTwins,iceTwinsVol);
				break;
			case AbstractObstacle.ObstacleType.kIceSamiaSpeed:
				Play(iceCrash,iceCrashVol);
				Play(iceSamia,iceSamiaVol);
				break;
			case AbstractObstacle.ObstacleType.kIceStephanie:
				Play(iceCrash,iceCrashVol);
				Play(iceStephanie,iceStephanieVol);
				break;
			case AbstractObstacle.ObstacleType.kIceMurdoch:
				Play(iceCrash,iceCrashVol);
				Play(murdochSpeak,murdochSpeakVol);
				break;
			case AbstractObstacle.ObstacleType.kIceNimrod:
				Play(iceCrash,iceCrashVol);
				Play(nimrodSpeak,nimrodSpeakVol);
				break;
			case AbstractObstacle.ObstacleType.kTrophyCabinet:
				Play(cabinetCrash,cabinetCrashVol);
				break;			
			default:
				Play(hitWood,hitWoodVol);
				break;
	 	} 	 

		if(UnityEngine.Random.Range(0,kChanceOfCrashComment) == 0) {
			PlayVO(genericImpact,genericImpactVol);    		
    	}
	}



	public void HandleOpenDoor( ) {		
		Play(doorOpen,doorOpenVol);
	}

	/// <summary>
	/// Two gates apply: a 1-in-kChanceOfJumpComment roll, then a realtime gap. Example: with a 3 s
	/// gap and a comment at 10.0 s, a passing roll at 12.0 s is dropped because 2.0 is not above 3.
	/// The time is updated whenever the clip reaches PlayVO, even if PlayVO skips it because voice
	/// is busy.
	/// </summary>
	void HandleJumpUp( ) {

        if(Random.Range(0,kChanceOfJumpComment) == 0) {
            float timeSinceLastJumpComment = Time.realtimeSinceStartup - lastJumpSoundTime;

            if(timeSinceLastJumpComment > kMinTimeBetweenJumpComments) {
				PlayVO(jumpSound,jumpSoundVol);
                lastJumpSoundTime = Time.realtimeSinceStartup;
            }
        }
	}

	void HandleJumpSideways( ) {
	}

	void HandleLand( ) {
	}

	void BeckyGasp( ) {
	}

	void BeckyPowerup() {
	}

	void PlayNimrod() {
	}

	void PlayMurdoch() {
	}

	/// <summary>
	/// Subscribed to MINI_GAME_FINISH_COUNTDOWN, so this line is attempted when that message is
	/// broadcast.
	/// </summary>
	void HandleStart( ) {			
		this.PlayVO(startSound,startSoundVol);
	}


	// play one of a collection of clips, e.g. for random door creaking sounds.
	public void Play (AudioClip[] clips) {
		// Integer Random.Range excludes the upper bound, so every index from 0 to Length-1 can
		// come up; an empty array gives index 0 and throws.
		Play (clips[Random.Range(0, clips.Length)]);
    }

	public void Play (AudioClip[] clips, float vol) {

		Play (clips[Random.Range(0, clips.Length)],vol);
    }

	public void Play (AudioClip clip) {		
		Play (clip,1.0f);
    }

	/// <summary>
	/// Uses PlayOneShot, so effects overlap each other and the voice channel; the final volume is
	/// volume × globalVolume.
	/// </summary>
	public void Play (AudioClip clip, float volume) {
        if(SELTADEX.DataStorage.GetSettingsOption(SELTADEX.EnumOptionType.eMusicFX)) {
		    audio.PlayOneShot(clip,(volume * globalVolume));
		}
    } 
	 

	// plays a clip, chanceOfComment is a probability, i.e. 1/chanceOfComment of playing
	public void PlayVO (AudioClip[] clips, int chanceOfComment) {
		if(Random.Range(0,chanceOfComment) == 0) {
			PlayVO(clips);
		}
	}

	public void PlayVO (AudioClip[] clips, float vol) {
        int randClip = UnityEngine.Random.Range(0,clips.Length);

		PlayVO (clips[randClip],vol);		
	}

	public void PlayVO (AudioClip[] clips) {
        int randClip = UnityEngine.Random.Range(0,clips.Length);

		PlayVO (clips[randClip],1.0f);		
	}

	/// <summary>
	/// All voice playback ends here. It is skipped with effects off, before Start has created the
	/// source, or while a previous line is still playing, and a skipped clip is dropped, not
	/// queued.
	/// </summary>
	void PlayVO (AudioClip clip, float vol) {
		if(SELTADEX.DataStorage.GetSettingsOption(SELTADEX.EnumOptionType.eMusicFX)) {

		    if(beckyVO != null) {
		        if(beckyVO.isPlaying) {
		            return;
		        }

		        beckyVO.clip = clip;
		        beckyVO.volume = vol * globalVolume;
				beckyVO.Play();
		    }
		}
	}


}
}
