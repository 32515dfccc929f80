/*
 * Keeps the victory text and restart button hidden until GAME_OVER, then shows both. Releasing the
 * button reloads the RapBattle scene.
 */
using UnityEngine;

namespace RapBattle {
	public class RestartScreen : MonoBehaviour {

		[SerializeField] private tk2dUIItem restartBtn;
		[SerializeField] private tk2dTextMesh victoryText;
		
		void Start()
		{
			victoryText.gameObject.SetActive(false);
			restartBtn.gameObject.SetActive(false);
			restartBtn.OnRelease += OnResartRelease;
			AddListeners();
		}
		
		private void AddListeners()
		{
			Messenger.AddListener(RapBattleEvents.GAME_OVER, HandleGameOver);
		}
		
		void OnDestroy()
		{
			RemoveListeners();
		}
		
		private void RemoveListeners()
		{
			Messenger.RemoveListener(RapBattleEvents.GAME_OVER, HandleGameOver);
		}
		
		private void HandleGameOver()
		{
			victoryText.gameObject.SetActive(true);
			restartBtn.gameObject.SetActive(true);
		}
		
		private void OnResartRelease()
		{
			// Loads by scene name, so the scene must be in the build settings.
			Application.LoadLevel("RapBattle");
		}
	}
}
