// Stand-in for SoundManager: keeps the music and effects mute state that the game sets; plays nothing.
public static class SoundManager
{
	public static bool musicMuted;
	public static bool sfxMuted;

	public static void MuteMusic(bool mute)
	{
		musicMuted = mute;
	}

	public static void MuteSFX(bool mute)
	{
		sfxMuted = mute;
	}
}
