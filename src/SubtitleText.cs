// Subtitle display the cutscene controller holds a reference to.
using UnityEngine;

public class SubtitleText : MonoBehaviour
{
}
