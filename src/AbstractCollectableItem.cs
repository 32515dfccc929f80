/*
 * Flashes every renderer under this object, inactive ones included, then raises
 * OnCollectedEffectComplete, which the owning collectable turns into the collected broadcast.
 */
using UnityEngine;
using System.Collections;

public class AbstractCollectableItem : MonoBehaviour {

	private Renderer[] renderers;
	
	[SerializeField] protected float flashTime = 0.1f;
	[SerializeField] protected int numberOfFlashTimes = 9;
	
	public event System.Action OnCollectedEffectComplete;
	
	void Start() {
		renderers = GetComponentsInChildren<Renderer>(true);
	}
	
	void Update () {
	
	}

    public void CollectItem() {
        StartCoroutine (FlashOnOff());
    }
	
	// flash the renderers on and off, then report that the effect is complete
	private IEnumerator FlashOnOff() {
		Debug.Log ("doFlash (renderers=" + renderers.Length + ")");
		int flashCount = 0;
		bool isEnabled = false;
		
		// With the defaults, there are nine toggles 0.1 s apart. They start hidden and alternate,
		// ending hidden after 0.9 s, and the event fires after the last wait.
		while (flashCount < numberOfFlashTimes) {    
			DoFlash(isEnabled);
			isEnabled = !isEnabled;
			flashCount++;
            yield return new WaitForSeconds(flashTime);
        }	
		
		if (OnCollectedEffectComplete != null) {	
			OnCollectedEffectComplete();
		}
	}
	
	private void DoFlash(bool isEnabled) {
		foreach (Renderer renderer in renderers) {
			renderer.enabled = isEnabled;
		}
	}

}
