/*
 * Shows one toggle that stands for both music and effects. It reads as on when either setting is
 * on, and a click writes the same value to both settings and broadcasts both toggle events.
 */
using UnityEngine;


namespace SELTADEX {
public class UIOptionToggleAllSound : MonoBehaviour {
	public GameObject gToggleOn;
	public GameObject gToggleOff; 
	
	private tk2dUIItem uiItem;
	
	void OnEnable () {
		bool bValue = DataStorage.GetSettingsOption (EnumOptionType.eMusicAudio) 
					|| DataStorage.GetSettingsOption (EnumOptionType.eMusicFX);
		
		ToggleOption(bValue, false);

		if (uiItem == null) {
			uiItem = GetComponent<tk2dUIItem>();
		}
			
		uiItem.OnClick += HandleOnClick;
		
		Messenger<bool>.AddListener (Events.TOGGLE_MUSIC, AudioChanged);
		Messenger<bool>.AddListener (Events.TOGGLE_EFFECTS, AudioChanged);
	}
	
	void AudioChanged (bool bValue) {
		// The event value is ignored and both settings are read again, because one event reports
		// only one setting; turning music off while effects stay on keeps this toggle on.
		bool bAllAudioSetting = DataStorage.GetSettingsOption (EnumOptionType.eMusicAudio)
							 || DataStorage.GetSettingsOption (EnumOptionType.eMusicFX);
		
		ToggleOption(bAllAudioSetting, false);
	}
	
	void OnDisable () {
		uiItem.OnClick -= HandleOnClick;
		
		Messenger<bool>.RemoveListener (Events.TOGGLE_MUSIC, AudioChanged);
		Messenger<bool>.RemoveListener (Events.TOGGLE_EFFECTS, AudioChanged);
	}
	
	void HandleOnClick() {
		// With music on and effects off the stored state reads true, so a click turns both off.
		ToggleOption (! (DataStorage.GetSettingsOption (EnumOptionType.eMusicAudio) 
					 || DataStorage.GetSettingsOption (EnumOptionType.eMusicFX)), true);
	}
	
	void ToggleOption (bool bValue, bool setValues) {
		gToggleOn.SetActive (bValue);
		gToggleOff.SetActive (!bValue);
		
		if (setValues) {
			DataStorage.SetSettingsOption (EnumOptionType.eMusicAudio, bValue);
			DataStorage.SetSettingsOption (EnumOptionType.eMusicFX, bValue);

			// Both settings are saved before either broadcast, so AudioChanged, which also hears
			// these events, reads back the new value.
			Messenger<bool>.Broadcast (Events.TOGGLE_MUSIC, bValue, MessengerMode.DONT_REQUIRE_LISTENER);
			Messenger<bool>.Broadcast (Events.TOGGLE_EFFECTS, bValue, MessengerMode.DONT_REQUIRE_LISTENER);
		}
	}
}
}
