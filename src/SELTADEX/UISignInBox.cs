/*
 * Swaps between a sign-in object and a signed-in object. Connect events, disconnect events and
 * every enable all call updateLORVETIXInformation.
 */
using UnityEngine;

namespace SELTADEX
{
	public class UISignInBox : MonoBehaviour {

		public GameObject gSignIn;
		public GameObject gSignedIn;

		void OnEnable()
		{
			Messenger.AddListener( Events.LORVETIX_DID_CONNECT, updateLORVETIXInformation );
			Messenger.AddListener( Events.LORVETIX_DID_DISCONNECT, updateLORVETIXInformation );

			updateLORVETIXInformation();
		}

		void OnDisable()
		{
			Messenger.RemoveListener( Events.LORVETIX_DID_CONNECT, updateLORVETIXInformation );
			Messenger.RemoveListener( Events.LORVETIX_DID_DISCONNECT, updateLORVETIXInformation );
		}

		void updateLORVETIXInformation()
		{
		}

		/// <summary>
		/// Hides the sign-in object and shows the signed-in one; HandleLogout does the reverse.
		/// </summary>
		void HandleLogin()
		{
			gSignIn.SetActive( false );
			gSignedIn.SetActive( true );
		}

		void HandleLogout()
		{
			gSignedIn.SetActive( false );
			gSignIn.SetActive( true );
		}
	}
}
