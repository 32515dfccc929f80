/*
 * Plays the pinball game's audio. On Awake it registers itself in Globals.g_sfxController. In
 * Start it adds two AudioSources, one looping background music and one for voice lines, then
 * subscribes to Messenger events, and OnDestroy unsubscribes the same set. Most event handlers
 * play effects directly through the object's own audio component. Voice lines go through PlayVO,
 * which skips a new line while one is still playing; PlayVOForce replaces the current line
 * instead. Play and PlayVO return early when the eMusicFX setting is off, while the handlers that
 * call audio.PlayOneShot directly do not check it.
 */
using System;
using SELTADEX;
using UnityEngine;

namespace Pinball
{
	/// <summary>
	/// Handles sound effects for the pinball game.
	/// </summary>
	public class PinballSFXController : MonoBehaviour 
	{
		#region Inspector Params
		[SerializeField]
		private AudioClip bgMusic;
		
		[SerializeField]
		private AudioClip[] sfxOuch;

		[SerializeField]
		private AudioClip[] bounceHit;
		
		[SerializeField]
		private AudioClip[] mitchelVoice;

		[SerializeField]
		private AudioClip[] beckyVoice;
		
		[SerializeField]
		private AudioClip enterToiletNoise;
		
		[SerializeField]
		private AudioClip flipperSound;
		
		[SerializeField]
		private AudioClip enterToiletTempletonScream;
		
		[SerializeField]
		private AudioClip mirrorCrack;
		
		[SerializeField]
		private AudioClip mirrorExplode;
		#endregion

		#region Private Inspector Params

		/// <summary>
		/// Voice channel created in Start. Before that it is null, and PlayVO then plays nothing.
		/// </summary>
		private AudioSource templetonVO;
		private AudioSource bgMusicSource;

		[SerializeField]
		private float bgSoundVolume = 0.4f;

		/// <summary>
		/// -1 matches no clip index, so the first encouragement never has to be rerolled.
		/// </summary>
		private int encourageFxId = -1;
		private bool lastEncourageWasMitchell;

		#endregion 
		
		#region Unity Methods
		
		private void Awake()
		{
			Globals.g_sfxController = this;
		}
		
		private void Start() 
		{
			this.templetonVO = gameObject.AddComponent<AudioSource>();
			this.bgMusicSource = gameObject.AddComponent<AudioSource>();
			
			bgMusicSource.volume = this.bgSoundVolume;
			bgMusicSource.clip = this.bgMusic;
			bgMusicSource.loop = true;
			bgMusicSource.Play();
			
			// Listeners are added after the sources exist, so a handler cannot reach a null
			// templetonVO through PlayVOForce once subscribed.
			AddListeners();
		}
		
		private void AddListeners()
		{
			Messenger.AddListener(PinballEvents.PLAYER_HIT_ITEM, HandlePlayerHitItem);
			Messenger.AddListener(PinballEvents.PLAYER_ENTER_TOILET, HandlePlayerEnterToilet);
			Messenger.AddListener(PinballEvents.FLIPPER_ACTIVATED, HandleFlipperActivated);
			Messenger.AddListener(PinballEvents.MIRROR_COLLIDED, HandleMirrorCollided);
			Messenger.AddListener(PinballEvents.MIRROR_EXPLODE, HandleMirrorExplosion);

			Messenger<Vector3>.AddListener(PinballEvents.PLAYER_COLLIDED, HandlePlayerCollided);
		}
		
		private void OnDestroy()
		{
			RemoveListeners();
		}
		
		private void RemoveListeners()
		{
			Messenger.RemoveListener(PinballEvents.PLAYER_HIT_ITEM, HandlePlayerHitItem);
			Messenger.RemoveListener(PinballEvents.PLAYER_ENTER_TOILET, HandlePlayerEnterToilet);
			Messenger.RemoveListener(PinballEvents.FLIPPER_ACTIVATED, HandleFlipperActivated);
			Messenger.RemoveListener(PinballEvents.MIRROR_COLLIDED, HandleMirrorCollided);
			Messenger.RemoveListener(PinballEvents.MIRROR_EXPLODE, HandleMirrorExplosion);
			
			Messenger<Vector3>.RemoveListener(PinballEvents.PLAYER_COLLIDED, HandlePlayerCollided);
		}

		/// <summary>
		/// Picks a random clip for the chosen speaker and rerolls only when the last encouragement
		/// came from the same speaker, picked the same index, and more than one clip exists. For
		/// example, if the last line was Mitchell clip 2 of 3, it rolls until it gets 0 or 1. The
		/// speaker's array must not be empty, because the index is always read.
		/// </summary>
		public void PlayEncouragement(bool isMitchell)
		{
			int encourageClip;
			if (isMitchell)
			{
				do
				{
					encourageClip = UnityEngine.Random.Range(0, mitchelVoice.Length);
				}
				while (mitchelVoice.Length > 1 && lastEncourageWasMitchell == isMitchell && encourageFxId == encourageClip);

				Play(mitchelVoice[encourageClip]);
			}
			else 
			{
				do
				{
					encourageClip = UnityEngine.Random.Range(0, beckyVoice.Length);
				}
				while (beckyVoice.Length > 1 && lastEncourageWasMitchell == isMitchell && encourageFxId == encourageClip);
				
				Play(beckyVoice[encourageClip]);
			}
			// Remembered for the next call's repeat check.
			encourageFxId = encourageClip;
			lastEncourageWasMitchell = isMitchell;
		}

		#endregion

		#region Event Handlers

		private void HandleMirrorExplosion()
		{
			audio.PlayOneShot(mirrorExplode);
		}

		private void HandleMirrorCollided()
		{
			audio.PlayOneShot(mirrorCrack);
		}

		private void HandleFlipperActivated()
		{
			audio.PlayOneShot(flipperSound);
		}

		private void HandlePlayerEnterToilet()
		{
            audio.PlayOneShot(enterToiletNoise);
			PlayVOForce(enterToiletTempletonScream);
		}
		
		private void HandlePlayerHitItem()
		{
			// Integer Random.Range excludes its maximum, so the index runs from 0 to Length-1. The
			// voice may be skipped if one is playing, but the bounce effect always plays.
			PlayVO(sfxOuch[UnityEngine.Random.Range(0, sfxOuch.Length)]);
			audio.PlayOneShot(bounceHit[UnityEngine.Random.Range(0, bounceHit.Length)]);
		}
		
		/// <summary>
		/// The velocity argument is not used; every non-table collision only tries an ouch line.
		/// </summary>
		private void HandlePlayerCollided(Vector3 velocity)
		{
			PlayVO(sfxOuch[UnityEngine.Random.Range(0, sfxOuch.Length)]);
		}
		#endregion


		#region Public Methods
		
		public void Play(AudioClip[] clips)
		{
			Play(clips[UnityEngine.Random.Range(0, clips.Length)]);
		}
		
		public void Play(AudioClip clip)
		{
			if (!DataStorage.GetSettingsOption(EnumOptionType.eMusicFX))
				return;
			
			audio.PlayOneShot(clip);
		}
		
		/// <summary>
		/// Plays with a one-in-chanceOfComment probability: with 4, Range(0,4) returns 0 a quarter
		/// of the time. With 1 or less, Range returns 0, so the line always plays.
		/// </summary>
		public void PlayVO(AudioClip[] clips, int chanceOfComment)
		{
			if (UnityEngine.Random.Range(0, chanceOfComment) == 0)
			{
				PlayVO(clips);
			}
		}

		public void PlayVO(AudioClip[] clips)
		{
			PlayVO(clips[UnityEngine.Random.Range(0, clips.Length)]);
		}


		private void PlayVO(AudioClip clip)
		{
			if (!DataStorage.GetSettingsOption(EnumOptionType.eMusicFX))
				return;

			if (this.templetonVO != null)
			{
				// A line already playing is never cut off; the new request is dropped.
				if (templetonVO.isPlaying) 
				{
					return;
				}
				
				templetonVO.clip = clip;
				templetonVO.Play();
			}
		}

		/// <summary>
		/// Restarts the voice source with this clip even if another line is mid-play.
		/// </summary>
		private void PlayVOForce(AudioClip clip)
		{
			templetonVO.clip = clip;
			templetonVO.Play();
		}
		
		#endregion 
	}
}
