/// <summary>
/// Serializable holder of an enum listing the rooms by name.
/// </summary>
[System.Serializable]
public class RoomConfig {
	public enum eRoomName {
		ABERCROMBIE,
		ART,
		ASSEMBLY,
        AV,
		BOYS_TOILET,
		CANTEEN,
		CORRIDOR,
		GIRLS_TOILET,
		HISTORY,
		MATHS,
		MUSIC,
        SECRET
	}
}
