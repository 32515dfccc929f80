/*
 * Base behaviour for scene objects that, when one Messenger event fires, switch to an optional
 * camera and warp up to five characters onto the nav mesh at configured marker transforms. A
 * subclass picks its event by setting triggerEvent in its own Awake before calling base.Awake,
 * because AddListeners subscribes only if triggerEvent is non-empty at that moment. The same value
 * is used to unsubscribe in OnDestroy. The characters' NavAgentControllers are read from the
 * SchoolSceneManager singleton each time a move happens, so the markers only decide where the
 * characters go.
 */
using UnityEngine;

public class AbstractCharacterPosition : MonoBehaviour, ICharacterPosition
{	
	[SerializeField]
	protected SchoolCamera useCamera; // Camera that will be "active" when we switch to this set of character transforms
	
	// Character Positons
	[SerializeField] private Transform mitchellPos;
	[SerializeField] private Transform beckyPos;
	[SerializeField] private Transform templetonPos;
	[SerializeField] private Transform abercrombiePos;
	[SerializeField] private Transform willPos;
	
	/// <summary>
	/// Must be assigned before base.Awake runs; left null or empty, the object never listens and
	/// moves characters only when MoveCharactersToPosition is called directly, as the pre-minigame
	/// subclasses do.
	/// </summary>
	protected string triggerEvent;
	/// <summary>
	/// In this class the cached value is only printed by the log line in MoveCharactersToPosition;
	/// the camera switch goes through the singleton instead.
	/// </summary>
	protected CameraController camController;
	
	public AbstractCharacterPosition() {}
	
	public virtual void Awake()
	{
		AddListeners();
	}
	
	public virtual void Start()
	{
		camController = Singleton<SchoolSceneManager>.Instance.camController;
	}
	
	public virtual void OnDestroy()
	{
		RemoveListeners();
	}
	
	protected virtual void AddListeners()
	{
		if(!string.IsNullOrEmpty(triggerEvent))
		{
			Messenger.AddListener(triggerEvent, HandleActivaton);
		}
	}
	
	protected virtual void RemoveListeners()
	{
		Debug.Log("AbstractCharacterPosition::RemoveListeners::" + gameObject.name + " event: " + triggerEvent);
		if(!string.IsNullOrEmpty(triggerEvent))
		{
			Messenger.RemoveListener(triggerEvent, HandleActivaton);
		}
	}
	
	protected virtual void HandleActivaton()
	{
		Debug.Log("AbstractCharacterPosition::MoveCharactersToPosition::" + gameObject.name);
		MoveCharactersToPosition();
	}
	
	public virtual void MoveCharactersToPosition()
	{
		Debug.Log("MoveCharactersToPosition. camController= " + camController + " : useCamera=" + useCamera);
		
		// A null useCamera keeps whichever camera is currently active, so a position set can move
		// characters without changing the view.
		if(useCamera != null)
		{
			Singleton<SchoolSceneManager>.Instance.camController.SwitchCamera(useCamera);
		}
		 
		// Fetched from the singleton on every call rather than cached, so the references gathered
		// by SchoolSceneManager.SetupReferences after a level load are the ones used.
		NavAgentController mitchellController = Singleton<SchoolSceneManager>.Instance.mitchellNavController;
		NavAgentController beckyController = Singleton<SchoolSceneManager>.Instance.beckyNavController;
		NavAgentController templetonController = Singleton<SchoolSceneManager>.Instance.templetonNavController;
		NavAgentController abercrombieController = Singleton<SchoolSceneManager>.Instance.abercrombieNavController;
		NavAgentController willController = Singleton<SchoolSceneManager>.Instance.willNavController;
		
		// Each character moves only if its marker is assigned, so a set can move some characters
		// and leave the others where they are. The marker position is first snapped onto the nav
		// mesh before warping, while the rotation is copied from the marker unchanged.
		if(mitchellPos != null) {
			mitchellController.WarpToPosition(NavigationController.GetPositionOnNavMesh(mitchellPos.position));
			mitchellController.transform.rotation = mitchellPos.rotation;
		}
		
		if(beckyPos != null) {
			beckyController.WarpToPosition(NavigationController.GetPositionOnNavMesh(beckyPos.position));
			beckyController.transform.rotation = beckyPos.rotation;
		}
		
		if(templetonPos != null) {
			templetonController.WarpToPosition(NavigationController.GetPositionOnNavMesh(templetonPos.position));
			templetonController.transform.rotation = templetonPos.rotation;
		}
		
		if(abercrombiePos != null) {
			abercrombieController.WarpToPosition(NavigationController.GetPositionOnNavMesh(abercrombiePos.position));
			abercrombieController.transform.rotation = abercrombiePos.rotation;
		}
		
		if(willPos != null) {
			willController.WarpToPosition(NavigationController.GetPositionOnNavMesh(willPos.position));
			willController.transform.rotation = willPos.rotation;
		}
	}
}
