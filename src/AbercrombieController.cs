/*
 * Caches the school scene's navigation controller in Start, next to two navigation agent
 * controllers assigned in the inspector.
 */
using UnityEngine;

public class AbercrombieController : MonoBehaviour {

    [SerializeField]
    private NavAgentController agentController;
    [SerializeField]
    private NavAgentController mitchellController;

    NavigationController navController;
	
	void Awake () {
	}

    void Start()
    {
        navController = Singleton<SchoolSceneManager>.Instance.navController;
    }
}
