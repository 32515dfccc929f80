/*
 * Drives an on/off toggle for one settings option. It shows the value stored in DataStorage, and a
 * click inverts that value, saves it and broadcasts the option's event so other controls can
 * update. Music and effects toggles also listen for their own event, so they redraw when another
 * control changes the setting.
 */
using UnityEngine;

namespace SELTADEX {
public class UIOptionToggle : MonoBehaviour {
	public GameObject gToggleOn;
	public GameObject gToggleOff;
	
	public EnumOptionType eOptionType;
	
	private tk2dUIItem uiItem;
	
	void OnEnable () {
		bool bValue = DataStorage.GetSettingsOption(eOptionType);
		
		// Passing false only redraws, so nothing is written or broadcast when the toggle is
		// enabled.
		ToggleOption(bValue, false);

		if (uiItem == null) {
			uiItem = GetComponent<tk2dUIItem>();
		}
		
		uiItem.OnClick += HandleOnClick;
		
		// Subtitle toggles register no listener, so they redraw only on enable or on their own
		// click.
		if (eOptionType == EnumOptionType.eMusicFX) {
			Messenger<bool>.AddListener (Events.TOGGLE_EFFECTS, SettingChanged);
		} else if (eOptionType == EnumOptionType.eMusicAudio) {
			Messenger<bool>.AddListener (Events.TOGGLE_MUSIC, SettingChanged);
		}
	}
	
	void SettingChanged (bool bValue) {
		ToggleOption (bValue, false);
	}
	
	void OnDisable () {
		uiItem.OnClick -= HandleOnClick;
		
		if (eOptionType == EnumOptionType.eMusicFX) {
			Messenger<bool>.RemoveListener (Events.TOGGLE_EFFECTS, SettingChanged);
		} else if (eOptionType == EnumOptionType.eMusicAudio) {
			Messenger<bool>.RemoveListener (Events.TOGGLE_MUSIC, SettingChanged);
		}
	}
	
	void HandleOnClick() {
		ToggleOption(!DataStorage.GetSettingsOption(eOptionType), true);
	}
	
	string GetEventName () {
		switch (eOptionType) {
		case EnumOptionType.eMusicAudio:
			return Events.TOGGLE_MUSIC;
  		case EnumOptionType.eMusicFX:
      		return Events.TOGGLE_EFFECTS;
      	case EnumOptionType.eSubtitles:
			return Events.TOGGLE_SUBTITLES;
		}
		
		// Option types not listed above get an empty event name.
		return string.Empty;
	}
	
	void ToggleOption (bool bValue, bool bSetValues) {
		gToggleOn.SetActive(bValue );
		gToggleOff.SetActive(!bValue);
		
		if (bSetValues) {
			DataStorage.SetSettingsOption(eOptionType, bValue);
			
			Messenger<bool>.Broadcast(GetEventName(), bValue, MessengerMode.DONT_REQUIRE_LISTENER);
		}
	}
}
}
