// The levels of ... (being written).
using UnityEngine;

public static partial class Levels
{
	static void School() {}
	static void Interstitial() {}
	static void MusicRoom() {}
}
