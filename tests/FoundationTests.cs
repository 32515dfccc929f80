// The foundation's rules: the Messenger, Singleton<T> across level loads, the saved game state, the local save store and file storage.
using System;
using System.IO;
using SELTADEX;
using UnityEngine;
using Xunit;

/// <summary>
/// DisableParallelization keeps this collection from running at the same time as any other, as the
/// engine and its levels are shared state.
/// </summary>
[CollectionDefinition("engine", DisableParallelization = true)]
public class EngineCollection {}

public class MessengerTests
{
	[Fact]
	public void BroadcastNeedsAListenerUnlessToldNotTo()
	{
		// With no listener on the event, a plain broadcast throws.
		Assert.Throws<BroadcastException>(() => Messenger.Broadcast("TEST_NOBODY"));
		Messenger.Broadcast("TEST_NOBODY", MessengerMode.DONT_REQUIRE_LISTENER);
		// The test passes only if removing a listener that was never added does not throw.
		Messenger.RemoveListener("TEST_NOBODY", () => {});
	}

	[Fact]
	public void ListenersRunInOrderAndMayChangeTheTableDuringABroadcast()
	{
		string heard = "";
		Callback<int> second = n => heard += "b" + n;
		Callback<int> first = null;
		// During the first broadcast, "first" removes itself and adds a third listener.
		first = n => { heard += "a" + n; Messenger<int>.RemoveListener("TEST_ORDER", first); Messenger<int>.AddListener("TEST_ORDER", m => heard += "c" + m); };
		Messenger<int>.AddListener("TEST_ORDER", first);
		Messenger<int>.AddListener("TEST_ORDER", second);
		Messenger<int>.Broadcast("TEST_ORDER", 1);
		Messenger<int>.Broadcast("TEST_ORDER", 2);
		// Trace: broadcast 1 gives a1 then b1, and the listener added during it is not called.
		// Broadcast 2 gives b2 then c2, and "first" is gone.
		Assert.Equal("a1b1b2c2", heard);
	}
}

[Collection("engine")]
public class EngineTests
{
	/// <summary>
	/// Runs once, before this class's first test: a fresh prefs directory, then the engine started
	/// in MinigameSelect.
	/// </summary>
	static EngineTests()
	{
		Environment.SetEnvironmentVariable("UNITY_PREFS_DIR", Play.NewPrefs());
		Host.Start("MinigameSelect");
	}

	[Fact]
	public void SingletonIsKeptAcrossALevelLoadAndFoundAgainAfterItIsDestroyed()
	{
		RoomManager first = RoomManager.Instance;
		Host.Run("level MinigameSelect");
		Host.Run("frames 1");
		// The reload must keep the same RoomManager instance.
		Assert.True(first == RoomManager.Instance);
		UnityEngine.Object.Destroy(first.gameObject);
		Host.Run("frames 1");
		// The destroyed object compares equal to null only after the frame that carries out the
		// Destroy.
		Assert.True(first == null);
		Assert.True(RoomManager.Instance != null);
	}

	[Fact]
	public void GameStateIsSavedAndReadBackByANewManager()
	{
		GameStateManager manager = GameStateManager.Instance;
		manager.gameState.collectableRope = true;
		manager.gameState.collectablePart3 = true;
		// The save happens before the manager is destroyed. The new manager made on the next
		// access must read the two set flags back, while the unset mirror stays false.
		manager.SaveGameState();
		UnityEngine.Object.Destroy(manager.gameObject);
		Host.Run("frames 1");
		GameState state = GameStateManager.Instance.gameState;
		Assert.True(state.collectableRope && state.collectablePart3);
		Assert.False(state.collectableMirror);
	}

	[Fact]
	public void DataStorageAndFileStorageKeepWhatTheyAreGiven()
	{
		// In a fresh prefs directory, subtitles are on.
		Assert.True(DataStorage.GetSettingsOption(EnumOptionType.eSubtitles));
		DataStorage.SetSettingsOption(EnumOptionType.eMusicAudio, false);
		Assert.False(DataStorage.GetSettingsOption(EnumOptionType.eMusicAudio));
		// Turning music audio off must also mute SoundManager.
		Assert.True(SoundManager.musicMuted);
		DataStorage.SetUnlockStateMinigame(SELTADEX.EnumMiniGames.ePinballWhizzer, true);
		DataStorage.SetMiniGameScore(SELTADEX.EnumMiniGames.ePinballWhizzer, 1234);
		DataStorage.CollectPrank(DataStorage.PrankType.eRope);
		Assert.True(DataStorage.HasUnlockedMinigame(SELTADEX.EnumMiniGames.ePinballWhizzer) && !DataStorage.HasUnlockedMinigame(SELTADEX.EnumMiniGames.eRapBattle));
		Assert.Equal(1234, DataStorage.GetMiniGameScore(SELTADEX.EnumMiniGames.ePinballWhizzer));
		Assert.True(DataStorage.HasPrank(DataStorage.PrankType.eRope) && !DataStorage.HasPrank(DataStorage.PrankType.eSpanish));

		// Bytes round-trip through a subfolder path, and the deleted file no longer exists.
		// Assert.Equal compares the arrays element by element.
		byte[] data = { 1, 2, 3 };
		FileStorage.SaveFile("saves/a.bin", data);
		Assert.True(FileStorage.FileExists("saves/a.bin"));
		Assert.Equal(data, FileStorage.LoadFile("saves/a.bin"));
		FileStorage.DeleteFile("saves/a.bin");
		Assert.False(FileStorage.FileExists("saves/a.bin"));
	}
}
