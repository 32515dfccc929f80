/*
 * Keeps one BreadCrumbItem looping from startPos to endPos: it warps the item to the start and
 * sends it to the end, and on each arrival event it warps it back and sends it again.
 */
using UnityEngine;

public class BreadcrumbController : MonoBehaviour {
	
	
	#region Inspector
	[SerializeField]
	private Transform startPos;
	
	[SerializeField]
	private Transform endPos;
	
	[SerializeField]
	private BreadCrumbItem breadCrumbItem;	
	#endregion
	
	void Start()
	{
		breadCrumbItem.OnReachedDestination += OnReachedDestination;
		breadCrumbItem.WarpToDestination(startPos.position);
		breadCrumbItem.SetDestination(endPos.position);
	}
	
	private void OnReachedDestination()
	{
		//command all character warping to start and go to the next destination
		Debug.Log("OnReachedDestination");
		breadCrumbItem.WarpToDestination(startPos.position);
		breadCrumbItem.SetDestination(endPos.position);
	}
	
	void Update () {
	}
}
