/*
 * Holds the EnumUIScreen value this object is marked with, set per instance.
 */
using UnityEngine;

namespace SELTADEX {
public class UIScreen : MonoBehaviour {
	public EnumUIScreen screenType;
}
}
