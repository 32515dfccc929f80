/*
 * When SCHOOL_ABERCROMBIE_CAUGHT_PLAYER fires, plays a detention sound and fades to black. It then
 * resets navigation, warps four characters onto the nav mesh at the detention markers, switches to
 * the detention camera and fades back in. Sounds are drawn without replacement from a working pool
 * that refills from the serialized array once empty.
 */
using UnityEngine;
using System.Collections;

namespace School
{
	
	public class DetentionController : MonoBehaviour {
		
		[SerializeField]
		private NavAgentController mitchellController;
		[SerializeField]
		private NavAgentController beckyController;
		[SerializeField]
		private NavAgentController templetonController;
		[SerializeField]
		private AbercrombieController abercrombieController;
		
		// Player Positions
		[SerializeField] public Transform abercrombieTF;
		[SerializeField] public Transform mitchellTF;
		[SerializeField] public Transform templetonTF;
		[SerializeField] public Transform beckyTF;
		
		[SerializeField] public SchoolCamera detentionCamera;
		
		[SerializeField]
		public NavigationController navigationController;
		
		[SerializeField]
		private AudioClip[] detentionSounds;
		/// <summary>
		/// Working pool of clips not yet played this round; it starts as a copy of detentionSounds.
		/// </summary>
		private System.Collections.Generic.List<AudioClip> detentionSoundsToUse;
		private AudioClip lastDetentionSound;
		
		private void Awake()
		{
			AddListeners();
			
			detentionSoundsToUse = new System.Collections.Generic.List<AudioClip>(detentionSounds);
		}
		
		private void OnDestroy()
		{
			RemoveListeners();
		}
		
		private void AddListeners()
		{
			Messenger.AddListener(Events.SCHOOL_ABERCROMBIE_CAUGHT_PLAYER, HandlePlayerCaught);
		}
		
		private void RemoveListeners()
		{
			Messenger.RemoveListener(Events.SCHOOL_ABERCROMBIE_CAUGHT_PLAYER, HandlePlayerCaught);
		}
		
		private IEnumerator StartCutscene()
		{
			AudioClip detentionSound = null;
			
			do
			{
				// Refills once every clip has been used, starting a new round of draws.
				if(detentionSoundsToUse.Count == 0)
				{
					detentionSoundsToUse.AddRange(detentionSounds);
				}
				
				detentionSound = detentionSoundsToUse[Random.Range(0, detentionSoundsToUse.Count)];
				detentionSoundsToUse.Remove(detentionSound);
			}
			while(detentionSound == lastDetentionSound && detentionSounds.Length > 1); // check if no other sounds to switch between
			
			lastDetentionSound = detentionSound;

			audio.clip = detentionSound;
			audio.Play();
			
			// The cutscene controller is found by object name on every catch, so that object must
			// exist in the scene.
			CutsceneController cutsceneController = GameObject.Find("[_Cutscenes]").GetComponent<CutsceneController>();
			cutsceneController.FadeOut(Color.black, 1f);
			
			// Waits 1.5 s, longer than the 1 s fade-out, so the warps and the camera switch happen
			// while the screen is black.
			yield return new WaitForSeconds(1.5f);
			navigationController.Reset();
			// Targets are read through the singleton's detentionController, which is the instance
			// SetupReferences found and not necessarily this one.
			mitchellController.WarpToPosition(NavigationController.GetPositionOnNavMesh(Singleton<SchoolSceneManager>.Instance.detentionController.mitchellTF.position));
			beckyController.WarpToPosition(NavigationController.GetPositionOnNavMesh(Singleton<SchoolSceneManager>.Instance.detentionController.beckyTF.position));
			templetonController.WarpToPosition(NavigationController.GetPositionOnNavMesh(Singleton<SchoolSceneManager>.Instance.detentionController.templetonTF.position));			
			// Abercrombie's NavAgentController is taken from the same object that holds the
			// AbercrombieController.
			abercrombieController.GetComponent<NavAgentController>().WarpToPosition(NavigationController.GetPositionOnNavMesh(Singleton<SchoolSceneManager>.Instance.detentionController.abercrombieTF.position));
			
			Singleton<SchoolSceneManager>.Instance.camController.SwitchCamera(detentionCamera);
			
			cutsceneController.FadeIn(Color.black, 1f);
		}
		
		private void HandlePlayerCaught()
		{
			StartCoroutine(StartCutscene());
		}
	}
}
