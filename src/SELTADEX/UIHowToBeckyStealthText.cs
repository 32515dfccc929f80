using UnityEngine;

namespace SELTADEX
{
	/// <summary>
	/// Hides this text whenever the corridor manager reports its how-to panel is being shown.
	/// </summary>
	public class UIHowToBeckyStealthText : MonoBehaviour {

		void OnEnable()
		{
			// Dismiss this UI if not needed

			if( Singleton<AiNoCorridorManager>.Instance.showHowToUI )
			{
				gameObject.SetActive( false );
			}
			else
			{
				gameObject.SetActive( true );
			}
		}
	}
}
