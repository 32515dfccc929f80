/*
 * Button that broadcasts UI_SIGN_OUT when clicked; it needs a tk2dUIItem on the same GameObject.
 */
using UnityEngine;

namespace SELTADEX
{
	public class UISignOutBtn : MonoBehaviour {

		tk2dUIItem item;
		tk2dTextMesh text;

		void OnEnable()
		{
			item = GetComponent<tk2dUIItem>();
			item.OnClick += OnClick;
		}

		void OnDisable()
		{
			item.OnClick -= OnClick;
		}

		void OnClick()
		{
			Messenger.Broadcast( Events.UI_SIGN_OUT );
		}

		string GetUsername()
		{
			return string.Empty;
		}
	}
}
