using UnityEngine;
using Holoville.HOTween;

namespace SELTADEX
{
	/// <summary>
	/// One button drives both music and effects. The icon shows "on" when either of them is on.
	/// </summary>
	public class UIBtnMusicToggle : MonoBehaviour
	{
		private tk2dUIItem item;
		
		public GameObject gIconOn;
		public GameObject gIconOff;
		
		private void OnEnable() 
		{
			item = GetComponent<tk2dUIItem>();
			
			item.OnClick += HandleOnClick;
			item.OnHoverOver += OnHoverOver;
			item.OnHoverOut += OnHoverOut;	
			
			// Add event listeners (messages that can be broadcasted throughout the game to take action on specific functionality).
			Messenger<bool>.AddListener(Events.TOGGLE_MUSIC, AudioChanged);
			// Both events are watched so the icon follows changes made elsewhere. AudioChanged
			// ignores the passed value and re-reads storage, so either event gives the same
			// result.
			Messenger<bool>.AddListener(Events.TOGGLE_EFFECTS, AudioChanged);		
			
			// Has the user turned the audio on or off, this will also affect the icon that is displayed.
			bool isOn = DataStorage.GetSettingsOption(EnumOptionType.eMusicAudio) ||  DataStorage.GetSettingsOption(EnumOptionType.eMusicFX);
			ToggleState(isOn);
		}
		
		private void HandleOnClick()
		{
			// The button turns both off if either is on, and turns both on only when both are off.
			// For example, music on with effects off leaves both off after a click.
			ToggleOption(!(DataStorage.GetSettingsOption(EnumOptionType.eMusicAudio) || DataStorage.GetSettingsOption(EnumOptionType.eMusicFX)));
		}
		
		private void OnDisable() 
		{
			if(item != null)
			{
				item.OnClick -= HandleOnClick;
				item.OnHoverOver -= OnHoverOver;
				item.OnHoverOut -= OnHoverOut;			
			}
			// Remove the event listeners.
			Messenger<bool>.RemoveListener(Events.TOGGLE_MUSIC, AudioChanged);
			Messenger<bool>.RemoveListener(Events.TOGGLE_EFFECTS, AudioChanged);
		}
		
		// This is a callback function that is triggered when the audio has changed, this could have been toggled on and off from another location
		// so we need to make sure our UI icons are up to date when this functionality happens.        
		private void AudioChanged(bool bValue)
		{
			bool isOn = DataStorage.GetSettingsOption(EnumOptionType.eMusicAudio) ||  DataStorage.GetSettingsOption(EnumOptionType.eMusicFX);
			ToggleState(isOn);
		}
		
		// Toggle the audio, note that we are using the same button for BOTH music and audio to keep things simple
		private void ToggleOption(bool bValue)
		{
            // Storage is written before the broadcasts because AudioChanged reads storage, not the
            // broadcast value. One click fires AudioChanged twice, and both calls give the same
            // result.
            DataStorage.SetSettingsOption(EnumOptionType.eMusicAudio, bValue);
            DataStorage.SetSettingsOption(EnumOptionType.eMusicFX, bValue);
			
			// When broadcasting the events we don't need to worry about the listeners.
            Messenger<bool>.Broadcast(Events.TOGGLE_MUSIC, bValue, MessengerMode.DONT_REQUIRE_LISTENER);
			Messenger<bool>.Broadcast(Events.TOGGLE_EFFECTS, bValue, MessengerMode.DONT_REQUIRE_LISTENER);
		}
		
		// Show the icon that matches the current audio state.
		private void ToggleState(bool isOn)
		{
			gIconOn.SetActive(isOn);
			gIconOff.SetActive(!isOn);
		}
		
		// Add our tweens, normally this wouldn't need to be done, but due to the SELTADEX new UI, we need to tween the buttons
		private void OnHoverOver()
		{
			TweenParms tf = new TweenParms();
			tf.Prop("localScale", new Vector3(1.1f,1.1f,1f));
			// Grows to 110% over 0.1 seconds and ignores time scale, so hovering still works while
			// paused.
			tf.UpdateType(UpdateType.TimeScaleIndependentUpdate);
			
			HOTween.To( transform, 0.1f, tf );
		}

		// Add our tweens, normally this wouldn't need to be done, but due to the SELTADEX new UI, we need to tween the buttons
		private void OnHoverOut()
		{
			TweenParms tf = new TweenParms();
			tf.Prop("localScale", new Vector3(1f,1f,1f));
			tf.UpdateType(UpdateType.TimeScaleIndependentUpdate);
			
			HOTween.To( transform, 0.1f, tf );
		}
	}
}
