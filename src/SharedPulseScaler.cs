// Pulsing tannoy the cutscene controller holds references to.
using UnityEngine;

public class SharedPulseScaler : MonoBehaviour
{
}
