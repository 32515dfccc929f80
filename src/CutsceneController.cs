/*
 * Plays cutscene sequences one at a time from a first-in, first-out queue and owns a full-screen
 * iTween camera fade. Sequences are queued on the first visit to the assembly room, on
 * CHAR_POS_START, or by QueueCutscene callers. ProcessCutsceneQueue dequeues only while nothing is
 * playing. It broadcasts START_CUTSCENE_QUEUE with each sequence's interaction before starting it,
 * and END_CUTSCENE_QUEUE when it finds the queue empty. When a sequence reports completion,
 * isCutscenePlaying is cleared and processing runs again, so the queued sequences chain one after
 * another.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class CutsceneController : MonoBehaviour {
	
	[SerializeField] private CutsceneSequence[] cutscenes;
	/// <summary>
	/// True from dequeue until the running sequence reports completion. While it is true,
	/// ProcessCutsceneQueue starts nothing.
	/// </summary>
	private bool isCutscenePlaying = false;

	public bool IsCutscenePlaying{
		get { return isCutscenePlaying; }
	}
	
	public GameObject[] characters;
	
	public SharedPulseScaler[] tannoys;

	public CutsceneSequence assemblyCutscene;
	public CutsceneSequence startCutscene;
	
	private Queue<CutsceneSequence> cutsceneQueue;
	private CutsceneSequence currentCutsceneSequence;
	/// <summary>
	/// Kept after a sequence ends, so END_CUTSCENE_QUEUE carries the interaction of the last
	/// sequence played, or the default value if none has played.
	/// </summary>
	private eCutsceneInteraction currentCutsceneInteraction;
	
	GameObject cameraFade;

	public SubtitleText subtitleText;

	/// <summary>
	/// Raised only while SKIP_CUTSCENE is broadcast in QueueCutscene, then restored to its previous
	/// value.
	/// </summary>
	[NonSerialized]
	public bool suppressChaining = false;

	public GameObject debugMenu;

	/// <summary>
	/// One texture per colour, so repeated fades in the same colour reuse the same texture.
	/// </summary>
	Dictionary<Color, Texture2D> fadeTextures = new Dictionary<Color, Texture2D> ();

	/// <summary>
	/// Case-insensitive, so "door" and "Door" name the same prop. A later child with a duplicate
	/// name replaces the earlier one.
	/// </summary>
	public Dictionary<string, GameObject> props = new Dictionary<string, GameObject> (StringComparer.InvariantCultureIgnoreCase);
	
	void Awake() {
		AddListeners();
		cutsceneQueue = new Queue<CutsceneSequence>();

		// Created once, starting with a black texture at depth -10. FadeIn and FadeOut only swap
		// its texture and alpha.
		cameraFade = iTween.CameraFadeAdd(GetFadeTexture (Color.black), -10);

		// Requires a child named "Props". Each direct child is indexed by its name.
		foreach (Transform prop in transform.FindChild("Props")) {
			props[prop.name] = prop.gameObject;
		}
	}

	Texture2D GetFadeTexture(Color c) {
		if (fadeTextures.ContainsKey (c)) {
			return fadeTextures[c];
		}

		Texture2D texture = new Texture2D (1, 1, TextureFormat.RGBA32, false);
		Color[] pixels = new Color[Screen.width * Screen.height];
		for (int i = 0; i < pixels.Length; ++i) {
			pixels[i] = c;
		}
		texture.SetPixels (pixels);
		// Apply uploads the pixels set above, so the texture shows the colour rather than its
		// initial contents.
		texture.Apply ();

		fadeTextures[c] = texture;

		return texture;
	}
	
	public void FadeOut(Color c, float t) {
		// Stops a pending DelayedDisableFader, which would hide the fader mid fade-out.
		StopAllCoroutines();
		// Turns the fader back on, because DelayedDisableFader may have turned it off after an
		// earlier FadeIn.
		cameraFade.guiTexture.enabled = true;
		iTween.CameraFadeSwap(GetFadeTexture (c));
		iTween.CameraFadeTo(1f, t);
	}

	IEnumerator DelayedDisableFader(float t) {
		yield return new WaitForSeconds (t);
		// Hides the now fully transparent fader so it does not stay enabled over the scene.
		cameraFade.guiTexture.enabled = false;
	}

	public void FadeIn(Color c, float t) {
		Color col = cameraFade.guiTexture.color;
		// Alpha is forced to 1 so the fade-in starts from a fully covered screen even when no
		// FadeOut came first.
		col.a = 1f;
		cameraFade.guiTexture.color = col;

		iTween.CameraFadeSwap(GetFadeTexture (c));
		iTween.CameraFadeTo(0f, t);
		// Turns the fader off once the t-second fade has finished. A FadeOut in the meantime
		// cancels this through StopAllCoroutines.
		StartCoroutine (DelayedDisableFader (t));
	}
	
	void OnDestroy() {
		RemoveListeners();
	}
	
	void AddListeners() {
		Messenger.AddListener( Events.CHAR_POS_START, HandleCharPosStart );
		Messenger<GameRoom>.AddListener( Events.ROOM_CHANGED, HandleRoomChanged );
	}
	
	void RemoveListeners() {
		Messenger.RemoveListener(  Events.CHAR_POS_START, HandleCharPosStart );
		Messenger<GameRoom>.RemoveListener( Events.ROOM_CHANGED, HandleRoomChanged );
	}
	
	void HandleRoomChanged( GameRoom gameRoom ) {
		Debug.Log ("HandleRoomChanged::" + gameRoom.roomName + " : " + SchoolSceneManager.Instance.hasUserVisitedAssembly );
		// Only the assembly room matters. The first visit sets the visited flag and queues
		// assemblyCutscene unless one is playing. Every assembly entry processes the queue, which
		// broadcasts END_CUTSCENE_QUEUE if nothing is queued.
		if (gameRoom.roomName == RoomConfig.eRoomName.ASSEMBLY) {
			
			if(! SchoolSceneManager.Instance.hasUserVisitedAssembly){
				SchoolSceneManager.Instance.hasUserVisitedAssembly = true;

				if( ! isCutscenePlaying ){
					QueueCutscene( assemblyCutscene, false );
				}
			}
			
			ProcessCutsceneQueue();
		}
	}

	void HandleStartCutscene( CutsceneSequence cutscene ){
		Debug.Log ("CutsceneController::HandleStartCutscene" );
		isCutscenePlaying = true;
	}

	void ProcessCutsceneQueue(){
		Debug.Log( "ProcessCutsceneQueue::" + cutsceneQueue.Count );
		if (isCutscenePlaying) {
			// While a sequence plays, HandleCutsceneComplete calls back in here when it finishes.
			return;
		}

		if (cutsceneQueue.Count > 0) {
			Debug.Log ("cutsceneQueue.Count=" + cutsceneQueue.Count );
			Debug.Log ("Dequeueing cutscene");
			currentCutsceneSequence = cutsceneQueue.Dequeue();
			currentCutsceneInteraction = currentCutsceneSequence.interaction;
			if(!isCutscenePlaying){
				isCutscenePlaying = true;
				Messenger<eCutsceneInteraction>.Broadcast( CutsceneEvents.START_CUTSCENE_QUEUE, currentCutsceneInteraction );
			}
			StartCutscene(currentCutsceneSequence);
		} else {
			Debug.Log ("==End of cutscenes==");
			// Reached on any call made while idle with an empty queue, not only after a run of
			// sequences.
			Messenger<eCutsceneInteraction>.Broadcast( CutsceneEvents.END_CUTSCENE_QUEUE, currentCutsceneInteraction );
			currentCutsceneSequence = null;
		}
	}

	public void QueueCutscene( CutsceneSequence cutscene, bool playImmediately=false ){

		// With a sequence playing and playImmediately true, the queue is cleared and SKIP_CUTSCENE
		// is broadcast with suppressChaining raised. The new cutscene then becomes the only queued
		// one. It starts at once only if the skipped sequence has cleared isCutscenePlaying during
		// that broadcast; otherwise ProcessCutsceneQueue returns and the new one waits.
		if(isCutscenePlaying && playImmediately){

			//skip any existing cutscene
			bool oldSuppress = suppressChaining;
			suppressChaining = true;
			
			cutsceneQueue.Clear();
			Messenger.Broadcast(Events.SKIP_CUTSCENE);

			suppressChaining = oldSuppress;
			
		}

		cutsceneQueue.Enqueue(cutscene);
		
		// Without playImmediately the cutscene only waits. It runs on the next
		// ProcessCutsceneQueue call, from a room change, a completion or CHAR_POS_START.
		if(playImmediately ){
			ProcessCutsceneQueue();
		}
	}

	void HandleCharPosStart() {
		Debug.Log( "CutsceneController::HandleCharPosStart" );
		// Starts now if idle; otherwise startCutscene plays after those already queued.
		QueueCutscene(startCutscene);
		ProcessCutsceneQueue();
	}
	
	void StartCutscene(CutsceneSequence currentCutsceneSequence) {
		Messenger<CutsceneSequence>.Broadcast( CutsceneEvents.START_CUTSCENE, currentCutsceneSequence, MessengerMode.DONT_REQUIRE_LISTENER );
		// Subscribes before starting, so a completion raised during StartCutscene is still caught.
		currentCutsceneSequence.OnCutsceneComplete += HandleCutsceneComplete;
		currentCutsceneSequence.StartCutscene();
	}
	
	void HandleCutsceneComplete( CutsceneSequence finishedSequence ) {
		Debug.Log("CutsceneController::HandleEndCutscene::" + finishedSequence.name );
		Messenger<CutsceneSequence>.Broadcast( CutsceneEvents.END_CUTSCENE, finishedSequence, MessengerMode.DONT_REQUIRE_LISTENER );
		// Unsubscribes so a later replay of the same sequence does not add a second handler.
		// currentCutsceneSequence is the finished one, because only one sequence runs at a time.
		currentCutsceneSequence.OnCutsceneComplete -= HandleCutsceneComplete;
		isCutscenePlaying = false;
		ProcessCutsceneQueue();
	}
	
	void Update () {
	}
}
