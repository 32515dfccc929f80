/*
 * Button that broadcasts UI_REGISTER when clicked; it needs a tk2dUIItem on the same GameObject.
 */
using UnityEngine;

namespace SELTADEX
{
	public class UIRegisterSmallBtn : MonoBehaviour {

		tk2dUIItem item;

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
			Messenger.Broadcast( Events.UI_REGISTER );
		}
	}
}
