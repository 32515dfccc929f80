/*
 * Switches which of its rap battle camera objects is active. Awake publishes this instance through
 * Globals. Start deactivates every RapBattleCamera below it. ShowCamera or ShowCameraType then
 * hides the previous camera, shows the requested one and remembers it in currentCam.
 */
using UnityEngine;
using Pinball;

namespace RapBattle
{
	public class RapBattleCameraController : MonoBehaviour {

		[SerializeField] private RapBattleCamera 	beckyExtremeCloseup;
		[SerializeField] private RapBattleCamera 	beckyMediumCloseup;
		[SerializeField] private RapBattleCamera 	willMediumCloseup;
		[SerializeField] private RapBattleCamera 	wideShot;
		[SerializeField] private RapBattleCamera 	mitchellMediumCloseup;
		[SerializeField] private RapBattleCamera 	twoShot;

		private RapBattleCamera currentCam;

		public RapBattleCameraController()
		{
		}
		
		void Awake()
		{
			// Lets other code reach this controller through Globals without holding a reference.
			Globals.g_rapBattleCameraController = this;
		}

		// Use this for initialization
		void Start () 
		{
			// Every camera starts inactive, so none shows until one is requested.
			DisableCameras();
		}

		public void ShowCamera(RapBattleCamera cam)
		{
			// On the first call there is no previous camera to hide.
			if (currentCam != null)
			{
				currentCam.gameObject.SetActive(false);
			}

			cam.gameObject.SetActive(true);
			currentCam = cam;
		}
	
	

		public void ShowCameraType(eRapBattleCameras eCam)
		{

			Debug.Log("ShowCamera="+eCam+ " : wideShot=" + wideShot);
			
			RapBattleCamera cam = null;

			// A value with no case leaves cam null, and the access to cam.gameObject below then
			// throws.
			switch (eCam)
			{
				case eRapBattleCameras.BECKY_EXTREME:
					cam = beckyExtremeCloseup;
				break;
				
				case eRapBattleCameras.BECKY_MEDIUM:
					cam = beckyMediumCloseup;	
				break;
					
				case eRapBattleCameras.MITCHELL_MEDIUM:
					cam = mitchellMediumCloseup;
				break;

				case eRapBattleCameras.TWO_SHOT:
					cam = twoShot;	
				break;

				case eRapBattleCameras.WIDE_SHOT:
					cam = wideShot;	
				break;

				case eRapBattleCameras.WILL_MEDIUM:
					cam = willMediumCloseup;	
				break;
			}	
		
			if (currentCam != null)
			{
				currentCam.gameObject.SetActive(false);
			}
			
			Debug.Log("ShowCameraType.." + cam.gameObject);
			cam.gameObject.SetActive(true);
			// Also enables the Camera component, in case it was turned off separately from the
			// object.
			cam.gameObject.GetComponent<Camera>().enabled = true;
			
			currentCam = cam;

		}
		
		void DisableCameras()
		{
			Debug.Log("Disable Cameras..");
			// Passing true includes inactive children, so cameras that are already hidden are
			// still found.
			foreach(RapBattleCamera c in gameObject.GetComponentsInChildren<RapBattleCamera>(true))
			{
				c.gameObject.SetActive(false);
				Debug.Log("   Cam=" + c.name);
			}
			Debug.Log("==Finished disable==");
			
		}
	}
}
