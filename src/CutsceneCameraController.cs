/*
 * Finds the cutscene cameras among this object's children and switches between them by turning
 * their GameObjects on and off. Awake collects the cameras, including inactive ones, indexes them
 * by GameObject name for GetCameraByName, and then turns them all off. ShowCamera turns off the
 * camera it showed last before turning on the new one. An END_CUTSCENE_QUEUE message turns every
 * camera off again.
 */
using UnityEngine;
using System.Collections;

public class CutsceneCameraController : MonoBehaviour {
	
	AbstractCutsceneCamera[] cameras;
	/// <summary>
	/// The camera ShowCamera turned on most recently. It is null after DisableCameras, so the next
	/// ShowCamera has nothing to turn off.
	/// </summary>
	AbstractCutsceneCamera lastCam;
	
	/// <summary>
	/// Keyed by GameObject name. If two cameras share a name, only the later one in hierarchy order
	/// can be looked up.
	/// </summary>
	Hashtable camHashtable;
	
	void Awake () {
		// PopulateCameras must run first, because DisableCameras iterates the cameras array it
		// fills.
		PopulateCameras ();
		DisableCameras();
		AddListeners();
	}
	
	void OnDestroy() {
		RemoveListeners();
	}
	
	void AddListeners() {
		Messenger<eCutsceneInteraction>.AddListener( CutsceneEvents.START_CUTSCENE_QUEUE, HandleStartCutscene );
		Messenger<eCutsceneInteraction>.AddListener( CutsceneEvents.END_CUTSCENE_QUEUE, HandleEndCutscene );
	}
	
	void RemoveListeners() {
		Messenger<eCutsceneInteraction>.RemoveListener( CutsceneEvents.START_CUTSCENE_QUEUE, HandleStartCutscene );
		Messenger<eCutsceneInteraction>.RemoveListener( CutsceneEvents.END_CUTSCENE_QUEUE, HandleEndCutscene );
	}
	
	void HandleStartCutscene( eCutsceneInteraction interaction ) {
		
	}
	
	void HandleEndCutscene( eCutsceneInteraction interaction ) {
		DisableCameras();
	}
	
	void DisableCameras() {
		// disable all cameras
		foreach (AbstractCutsceneCamera camera in cameras) {
			camera.gameObject.SetActive (false);
		}
		lastCam = null;
	}
	
	void PopulateCameras() {
		// The true argument also returns inactive children, so cameras that start turned off in
		// the scene can still be shown.
		cameras = GetComponentsInChildren<AbstractCutsceneCamera>(true);
		CreateCameraLookupTable();
	}
	
	public void ShowCamera( AbstractCutsceneCamera useCam ) {
		if( lastCam != null ){
			lastCam.gameObject.SetActive (false);
		}
		useCam.gameObject.SetActive (true);
		lastCam = useCam;
	}
	
	public AbstractCutsceneCamera GetDefaultCamera() {
		// Returns the first camera in hierarchy order. With no child cameras the array is empty
		// and this index throws.
		return cameras[0];
	}
	
	public AbstractCutsceneCamera GetCameraByName( string camName ) {
		
		// Hashtable returns null for a name it does not hold, so an unknown name gives null rather
		// than an exception.
		return (AbstractCutsceneCamera)camHashtable[camName];
	}
	
	void CreateCameraLookupTable() {
		camHashtable = new Hashtable();
		foreach (AbstractCutsceneCamera camera in cameras) {
			camHashtable[camera.gameObject.name] = camera;
		}
	}
}
