using UnityEngine;

namespace SELTADEX{
	/// <summary>
	/// Broadcasts UI_SIGN_IN on click. The broadcast requires a listener.
	/// </summary>
	public class UISignInBtn : MonoBehaviour {
		private tk2dUIItem item;
		
		void OnEnable()
		{
			item = GetComponent<tk2dUIItem>();
			item.OnClick +=OnClick;
		}

		void OnDisable()
		{
			if(item!=null) //add nullcheck because app quit puts this here.
			{
				item.OnClick -=OnClick;
			}
		}

		void OnClick()
		{
			Messenger.Broadcast(Events.UI_SIGN_IN);
		}
	}
}
