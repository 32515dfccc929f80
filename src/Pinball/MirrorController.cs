/*
 * Counts mirror hits from MIRROR_COLLIDED messages. Each hit swaps in a more cracked texture,
 * updates the counter text and adds 1000 points. On the final hit it hides the counter, smashes
 * the ball through, starts the smash camera, explodes the pieces and ends the game.
 */
using System.Collections.Generic; 
using UnityEngine;

namespace Pinball {
public class MirrorController : MonoBehaviour {

	public GameObject renderTexturePlane;
	public List<Texture2D> crackTextures;
	[SerializeField] int maxHitsAtStart;
	[SerializeField] int maxHits = 3;
	int currentHits;
	public GameObject mirrorObject;
	public GameObject mirrorPieces;
	[SerializeField] tk2dTextMesh textMesh;

	float debugTimer;

	
	void Start () {
	// Copies the inspector hit count so the texture index below counts hits taken.
	maxHitsAtStart = maxHits;
	AddListeners();
	// Changing the shared material affects every renderer that uses it.
	mirrorObject.renderer.sharedMaterial.mainTexture = crackTextures[0];
	mirrorPieces.SetActive (false);
	}

	void OnDestroy () {
	RemoveListeners();
	}

	void RemoveListeners () {
	Messenger.RemoveListener (PinballEvents.MIRROR_COLLIDED, HandleMirrorCollided);
	}

	void AddListeners () {
	Messenger.AddListener (PinballEvents.MIRROR_COLLIDED, HandleMirrorCollided);
	}

	void HandleMirrorCollided () {
	//when no hits are left, breaks the mirror
	if (maxHits <= 0) return;
	// The early return ignores collisions after the break, so the game-over branch runs once.
	maxHits --;
	textMesh.text = maxHits.ToString ();
	//image collection
	mirrorObject.renderer.sharedMaterial.mainTexture = crackTextures[maxHitsAtStart - maxHits] ;
	SELTADEX.UIController.SetMiniGameValueBar (0.5f);
	Globals.g_mainLoop.AddScore (1000);
	if (maxHits == 0) {
	textMesh.gameObject.SetActive (false);
	Singleton<PinballManager>.Instance.templeton.SmashedThroughMirror ();
	Singleton<PinballManager>.Instance.mainCamera.StartSmashCam ();
	Messenger.Broadcast (PinballEvents.MIRROR_EXPLODE);
	Debug.Log ("GameOver");
	mirrorPieces.SetActive(true);
	mirrorPieces.GetComponent<MirrorPieces>().Explode ();
	Globals.g_mainLoop.GameOver();
	}
	}

	void Update () {
	if (Gardadex_Utils.Approach (ref debugTimer, 2f, Time.deltaTime)) {
	}
	}
}
}
