/*
 * Holds inspector-assigned channel transforms and a current index that Awake sets to one.
 */
using UnityEngine;

namespace AiNoCorridor
{
    public class Channels : MonoBehaviour {

	    [SerializeField]
	    public Transform[] channels;

	    public int currentchannel;

	    // Use this for initialization
	    private void Awake () {
		    currentchannel = 1;
	    }
    }
}
