/*
 * Plays the Whoopie minigame's music, looping panic siren, one-shot effects and voice lines, each
 * gated by the player's audio settings. Awake publishes the instance through Globals so other
 * scripts can call it. Start adds three AudioSources to this object: one for voice lines, one for
 * the siren and one for background music. Effects go through the object's own audio source with
 * PlayOneShot, while voice lines share one source and never overlap. The siren follows a panic
 * level passed to UpdatePanicSound, timed by a counter that Update advances.
 */
using UnityEngine;
using SELTADEX;

namespace Whoopie
{
	public class SFXController : MonoBehaviour {

		// SFX
		

		//Global volume
		public float globalVolume;
		
		/// <summary>
		/// Copied to the music source in Start.
		/// </summary>
		[SerializeField]
		private float bgMusicVolume = 0.4f;
		
		//Background music
		[SerializeField]
		private AudioClip		bgMusic;
		
		//SFX arrays
		[SerializeField]
		private AudioClip[]		metalHit;
		[SerializeField]
		private float metalHitVol = 1f;
		
		//Start of game sound
		[SerializeField]
		private AudioClip		startSound;
		[SerializeField]
		private float startSoundVol = 1f;
		
		//End of game sound
		[SerializeField]
		private AudioClip		endGameSound;
		
		//Jump
		[SerializeField]
		private AudioClip		jumpSound;
		[SerializeField]
		private float jumpSoundVol = 1f;
		
		//Land
		[SerializeField]
		private AudioClip		landSound;
		[SerializeField]
		private float landSoundVol = 1f;
		
		//Panic
		[SerializeField]
		private float			panicVolume;
		[SerializeField]
		private AudioClip		panicSiren;
		
		//Becky Dodge
		[SerializeField]
		private AudioClip		beckyDodge;
		[SerializeField]
		private float beckyDodgeVol = 1f;
		
		//End of game sfx
		[SerializeField]
		private AudioClip[]		gotAllRabbits;
		[SerializeField]
		private float gotAllRabbitsVol = 1f;
		
		//Coll reaction sounds
		[SerializeField]
		private AudioClip[]		iceCrash;
		[SerializeField]
		private float iceCrashVol = 1f;
		
		//Jumping whoopie
		[SerializeField]
		private AudioClip[]		jumpSwish;
		[SerializeField]
		private float jumpSwishVol = 1f;
		
		//Obstacles
		[SerializeField]
		private AudioClip[]		cabinetCrash;
		[SerializeField]
		private float cabinetCrashVol = 1f;
		
		//Becky VO
		[SerializeField]
		private AudioClip[]		beckyGasp;
		
		//Lose level sound
		[SerializeField]
		private AudioClip[]		schoolBell;
		[SerializeField]
		private float schoolBellVol = 1f;
		
		//Opening/closing door sound
		[SerializeField]
		private AudioClip[]		doorOpen;
		[SerializeField]
		private float doorOpenVol = 1f;

		//Powerup SFX
		[SerializeField]
		private AudioClip[]		beckyPowerup;
		[SerializeField]
		private float beckyPowerupVol = 1f;
		
		//Pickup Collectible SFX
		[SerializeField]
		private AudioClip[]		beckyCollectible;
		[SerializeField]
		private float beckyCollectibleVol = 1f;
		
		//Ice boss reactions
		[SerializeField]
		private AudioClip[]		iceTyson;
		[SerializeField]
		private float iceTysonVol = 1f;
		[SerializeField]
		private AudioClip[]		iceGrimshaw;
		[SerializeField]
		private float iceGrimshawVol = 1f;
		[SerializeField]
		private AudioClip[]		iceSamia;
		[SerializeField]
		private float iceSamiaVol = 1f;
		[SerializeField]
		private AudioClip[]		iceStephanie;
		[SerializeField]
		private float iceStephanieVol = 1f;
		[SerializeField]
		private AudioClip[]		iceTwins;
		[SerializeField]
		private float iceTwinsVol = 1f;
		
		//Rap battle and ainocorridor voice overs
		[SerializeField]
		private AudioClip[]		nimrodSpeak;
		[SerializeField]
		private float nimrodSpeakVol = 1f;
		[SerializeField]
		private AudioClip[]		murdochSpeak;
		[SerializeField]
		private float murdochSpeakVol = 1f;
		
		//Whoopie hit object reactions
		[SerializeField]
		private AudioClip[]		hitDoorWall;
		[SerializeField]
		private float hitDoorWallVol = 1f;
		[SerializeField]
		private AudioClip[]		genericImpact;
		[SerializeField]
		private float genericImpactVol = 1f;
		[SerializeField]
		private AudioClip[]		objectCrashNoises;
		[SerializeField]
		private float objectCrashNoisesVol = 1f;
		[SerializeField]
		private AudioClip[]		hitPhotocopier;
		[SerializeField]
		private float hitPhotocopierVol = 1f;
		[SerializeField]
		private AudioClip[]		hitPiano;
		[SerializeField]
		private float hitPianoVol = 1f;
		[SerializeField]
		private AudioClip		powerupTrill;
		[SerializeField]
		private float powerupTrillVol = 1f;
		[SerializeField]
		private AudioClip[]		hitWood;
		[SerializeField]
		private float hitWoodVol = 1f;
		[SerializeField]
		private AudioClip[]		hitBooks; 
		[SerializeField]
		private float hitBooksVol = 1f;
		[SerializeField]
		private AudioClip[]		beckyVOCollideSounds; //ow!
		[SerializeField]
		private float beckyVOCollideSoundsVol = 1f;

		//Becky altering statements
		[SerializeField]
		private AudioClip[]		tannoy; 
		
		[SerializeField]
		private float tannoyVol = 1f;
		
		public int kChanceOfJumpComment;
		/// <summary>
		/// The n in the 1-in-n chance that HandleHitDoorWall also plays a generic impact voice
		/// line; a value of 1 plays it every time.
		/// </summary>
		public int kChanceOfCrashComment;
		public int kChanceOfFrozenThingComment;

		/// <summary>
		/// True while the siren is playing; UpdatePanicSound and MuteSfx keep it in step with the
		/// siren source.
		/// </summary>
		private bool panicSoundIsPlaying = false;
		/// <summary>
		/// Seconds since the siren last started or stopped, or since MuteSfx ran; Update adds frame
		/// time to it, and each change resets it to 0.
		/// </summary>
		private float panicSoundDuration = 0f;

		//For tannoys
		public float kMinTimeTilNextTannoy;
		public float kMaxTimeTilNextTannoy;

		/// <summary>
		/// Drawn in Start between the two tannoy limits.
		/// </summary>
		private float timeTilNextTannoy;


		/// <summary>
		/// The one source for voice lines; a new line is dropped while it is playing.
		/// </summary>
		private AudioSource beckyVO;
		private AudioSource bgMusicSource;
		private AudioSource panicMusicSource;

		public float kMinTimeBetweenJumpComments;
		private float lastJumpSoundTime;


		/// <summary>
		/// Runs in Awake so other objects can reach the controller from their own Start.
		/// </summary>
		void Awake()
		{
			Globals.g_sfxController    = this;
		}

		void Start()
		{
			timeTilNextTannoy = Gardadex_Utils.GetRandBetween( kMinTimeTilNextTannoy, kMaxTimeTilNextTannoy );

			beckyVO = gameObject.AddComponent<AudioSource>();

			// The siren loops until StopPanic, and its volume is set from panicVolume here.
			panicMusicSource = gameObject.AddComponent<AudioSource>();
			panicMusicSource.clip = panicSiren;
			panicMusicSource.loop = true;
			panicMusicSource.volume = panicVolume;

			bgMusicSource = gameObject.AddComponent<AudioSource>();
			bgMusicSource.volume = bgMusicVolume;
			bgMusicSource.clip = bgMusic;
			bgMusicSource.loop = true;

			// Music starts only when the music setting is on; StartMusic can still start it later.
			if(DataStorage.GetSettingsOption(EnumOptionType.eMusicAudio))
			{
				StartMusic();
			}
			
			// Paired with RemoveListeners in OnDestroy so the listener does not stay registered
			// after the object is gone.
			AddListeners();

			lastJumpSoundTime = -1f;
		}

		void StartPanic()
		{
			panicMusicSource.Play();
		}

		public void StopPanic()
		{
			panicMusicSource.Stop();
		}

		/// <summary>
		/// Stops the siren only if it is playing and restarts the 0.5 second hold, so
		/// UpdatePanicSound cannot restart it for at least that long.
		/// </summary>
		public void MuteSfx()
		{
			if (panicSoundIsPlaying)
			{
				panicSoundIsPlaying = false;
				StopPanic();
				panicSoundDuration = 0f;
			}
		}

		public void StartMusic()
		{
			bgMusicSource.Play();
		}

		public void StopMusic()
		{
			bgMusicSource.Stop();
		}
			
		/// <summary>
		/// Starts the siren when panicLevel reaches 0.85 and stops it below that. The outer check
		/// on panicSoundDuration guards both branches, so each state lasts at least 0.5 seconds.
		/// </summary>
		public void UpdatePanicSound( float panicLevel )
		{
			// Example: with panicLevel 0.9, the siren silent and 0.6 seconds since the last
			// change, the siren starts and the counter returns to 0; a drop to 0.5 a tenth of a
			// second later is ignored until 0.5 seconds have passed.
			if ( panicSoundDuration >= 0.5f )
			if ( panicSoundIsPlaying )
			{
				if ( panicLevel < 0.85f )
				{
					panicSoundIsPlaying = false;
					StopPanic();
					panicSoundDuration = 0f;
				}
			}
			else
			{
				if ( panicLevel >= 0.85f )
				{
					panicSoundIsPlaying = true;
					StartPanic();
					panicSoundDuration = 0f;
				}
			}
		}

		void Update()
		{
			// This counts scaled time, so the hold stops running while the game is paused.
			panicSoundDuration += Time.deltaTime;
		}

		void OnDestroy()
		{
			RemoveListeners();
		}

		void AddListeners()
		{
			Messenger.AddListener(Events.MINI_GAME_FINISH_COUNTDOWN, HandleStart);
		}
		
		public void HandleHitDoorWall()
		{
			// Random.Range with ints excludes the upper bound, so this is a
			// 1-in-kChanceOfCrashComment chance; the voice line is still dropped if another is
			// playing.
			if ( Random.Range( 0, kChanceOfCrashComment ) == 0 )
			{
				PlayVO( genericImpact, genericImpactVol );
			}
			Play( hitDoorWall, hitDoorWallVol );
		}
		
		public void HandlePlayerJump()
		{
			Play(jumpSwish, Gardadex_Utils.GetRandBetween(0.8f, 1f)*jumpSwishVol);
		}

		public void HandlePlayerJumpLeftOrRight()
		{
			Play(jumpSwish, Gardadex_Utils.GetRandBetween(0.8f, 1f)*jumpSwishVol);
		}
		
		void RemoveListeners()
		{
			Messenger.RemoveListener(Events.MINI_GAME_FINISH_COUNTDOWN, HandleStart);
		}

		void HandleGameOver()
		{
		}

		public void HandleLoseGame()
		{
			Play( schoolBell, schoolBellVol );
		}
		
		public void HandlePlayerHitObject(GameObject hitObject)
		{
			
		}

		/// <summary>
		/// Runs on the countdown-finish event registered in AddListeners.
		/// </summary>
		void HandleStart()
		{
			//Vo says mr Murdoch started the game!
			PlayVO( startSound, startSoundVol );
		}
		
		public void Play( AudioClip[] clips )
		{
			// Picks one clip at random; the array must not be empty, because Random.Range(0, 0)
			// gives 0 and that index then fails.
			Play( clips[Random.Range( 0, clips.Length )] );
		}
		
		public void Play( AudioClip[] clips, float vol )
		{
			Play( clips[Random.Range( 0, clips.Length )], vol );
		}
		
		public void Play( AudioClip clip )
		{
			Play( clip, 1 );
		}
		
		public void Play( AudioClip clip, float volume )
		{
			// Effects are skipped when the effects setting is off, and the setting is read on
			// every call.
			if(!DataStorage.GetSettingsOption(EnumOptionType.eMusicFX))
			{
				return;
			}
			audio.PlayOneShot( clip, volume );
		}
		
		//Playing vo experiments

		public void PlayVO( AudioClip[] clips, int chanceOfComment )
		{
			// The line plays with a 1-in-chanceOfComment chance, at full volume.
			if ( Random.Range( 0, chanceOfComment ) == 0 )
			{
				PlayVO( clips );
			}
		}
		
		public void PlayVO( AudioClip[] clips, float vol )
		{
			PlayVO( clips[Random.Range( 0, clips.Length )], vol );
		}
		
		public void PlayVO( AudioClip[] clips )
		{
			PlayVO( clips[Random.Range( 0, clips.Length )], 1 );
		}
		
		private void PlayVO( AudioClip clip, float vol )
		{
			if(!DataStorage.GetSettingsOption(EnumOptionType.eMusicFX))
			{
				return;
			}
			// beckyVO is created in Start, so calls made before then play nothing.
			if ( beckyVO != null )
			{
				if ( beckyVO.isPlaying )
				{
					// A busy voice source drops the new line; it neither queues it nor cuts off
					// the current one.
					return;
				}
				
				beckyVO.clip = clip;
				beckyVO.volume = vol;
				beckyVO.Play();
			}
		}
	}
}
