// Stand-in for the LightningBolt sample script: keeps its target; draws nothing.
using UnityEngine;

public class LightningBolt : MonoBehaviour
{
	public Transform target;
}
