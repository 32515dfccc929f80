/*
 * Wraps Unity PlayerPrefs in static getters and setters for the game's saved state: settings
 * toggles, minigame unlocks and scores, collected pranks and time capsule pieces, and a
 * started-game flag. Each key is a fixed prefix plus an enum member's name. Each flag is stored as
 * an int where 1 means true. Writing an audio setting also mutes or unmutes SoundManager, and
 * collecting an item broadcasts an event through Messenger.
 */
using UnityEngine;

namespace SELTADEX
{
	public class DataStorage
	{
		public DataStorage()
		{

		}

		#region SETTINGS
		/// <summary>
		/// Concatenating the enum gives the same key as the explicit ToString in SetSettingsOption,
		/// so for eMusicAudio both read and write "option_eMusicAudio". An unset option reads as 1,
		/// so every option starts on.
		/// </summary>
		public static bool GetSettingsOption( EnumOptionType eOptionType )
		{
			// Return from PlayerPrefs but default value is 1 so default to true
			return PlayerPrefs.GetInt( "option_" + eOptionType, 1 )==1;
		}

		public static void SetSettingsOption( EnumOptionType eOptionType, bool bIsActive )
		{
			int iOptionActive = 0;
			if( bIsActive )
			{
				iOptionActive = 1;
			}

			PlayerPrefs.SetInt( "option_" + eOptionType.ToString(),  iOptionActive );

			// Only the two audio options touch SoundManager. The stored value is inverted into a
			// mute flag, so true unmutes.
			if( eOptionType==EnumOptionType.eMusicAudio )
			{
				SoundManager.MuteMusic( !bIsActive );
			}
			
			if( eOptionType==EnumOptionType.eMusicFX )
			{
				SoundManager.MuteSFX( !bIsActive );
			}
		}
		#endregion

		#region MINIGAME
		public static bool HasUnlockedMinigame( EnumMiniGames eMinigame )
		{
			bool bHasUnlocked = false;
			// The key has no separator, so eRapBattle is stored under "unlockedeRapBattle".
			// Renaming an enum member changes its key, and values saved under the old name stop
			// being read.
			if( PlayerPrefs.GetInt( "unlocked" + eMinigame.ToString(), 0 ) == 1 )
			{
				bHasUnlocked = true;
			}
			return bHasUnlocked;
		}

		public static void SetUnlockStateMinigame( EnumMiniGames eMinigame, bool bIsUnlocked )
		{
			PlayerPrefs.SetInt( "unlocked" + eMinigame.ToString(), bIsUnlocked ? 1 : 0 );
		}

		public static int GetMiniGameScore( EnumMiniGames eMinigame )
		{
			return PlayerPrefs.GetInt( "score_" + eMinigame.ToString(), 0 );
		}

		public static void SetMiniGameScore( EnumMiniGames eMinigame, int iScore )
		{
			PlayerPrefs.SetInt( "score_" + eMinigame.ToString(), iScore );
		}
		#endregion

		#region PRANK COLLECTION
		public enum PrankType
		{
			eTulipSurprise,
			eBiliousBladder,
			eMagicMirror,
			eHairQueen,
			eSpanish,
			eRope,
		}

		/// <summary>
		/// Collecting again rewrites 1 and broadcasts again. The event carries no argument, so a
		/// listener can't tell which prank was collected.
		/// </summary>
		public static void CollectPrank( PrankType ePrank )
		{
			PlayerPrefs.SetInt( "prank_" + ePrank.ToString(), 1 );
			Messenger.Broadcast( Events.COLLECT_PRANK, MessengerMode.DONT_REQUIRE_LISTENER );
		}

		public static bool HasPrank( PrankType ePrank )
		{
			return PlayerPrefs.GetInt( "prank_" + ePrank.ToString(), 0 ) == 1;
		}
		#endregion

		#region TIME CAPSULE COLLECTION
		public enum TimeCapsulePiece
		{
			eLockingThingy,
			ePileOfGears,
			eSpinAMaJigger,
			eTheClankinator,
			eConnectingWhatsit,
			eVitalGizmo,
		}

		public static void CollectTimePiece( TimeCapsulePiece ePiece )
		{
			PlayerPrefs.SetInt( "time_" + ePiece.ToString(), 1 );
			Messenger.Broadcast( Events.COLLECT_TIME_PIECE, MessengerMode.DONT_REQUIRE_LISTENER );
		}

		public static bool HasTimePiece( TimeCapsulePiece ePiece )
		{
			return PlayerPrefs.GetInt( "time_" + ePiece.ToString(), 0 ) == 1;
		}
		#endregion
		public static bool HasStartedGame()
		{
			return PlayerPrefs.GetInt( "HasStartedGame", 0 )==1;
		}
		public static void SetStartedGame()
		{
			PlayerPrefs.SetInt( "HasStartedGame", 1 );
		}
	}
}
