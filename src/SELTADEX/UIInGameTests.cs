/*
 * Debug overlay, toggled with the T key, that draws a strip of IMGUI buttons along the bottom 200
 * pixels of the screen. A section menu picks one page of test buttons for minigames, objectives,
 * notifications or achievements, and every page but the menu adds a Back button that returns to
 * the menu. The buttons drive UIController, DataStorage and Messenger directly, so they change
 * real game and save state.
 */
using UnityEngine;

namespace SELTADEX
{
	public class UIInGameTests : MonoBehaviour {

		private enum TestSection
		{
			eMiniGames,
			eObjectives,
			eNotificaitons,
			eAchievments,
			eNone

		}
		private bool bDrawTests;
		/// <summary>
		/// eNone shows the section menu.
		/// </summary>
		private TestSection	eCurrentSection = TestSection.eNone;

		void Update()
		{
			if(Input.GetKeyDown(KeyCode.T))
			{
				bDrawTests = !bDrawTests;
			}
		}

		void OnGUI()
		{
			if(!bDrawTests)
				return;

			// Begin and End calls must pair up within one OnGUI pass, or IMGUI reports a layout
			// error.
			GUILayout.BeginArea(new Rect(0, Screen.height - 200, Screen.width, 200));
			GUILayout.BeginHorizontal();

			switch (eCurrentSection) 
			{
				case TestSection.eObjectives:
				DrawObjectiveTests();
				break;

				case TestSection.eMiniGames:
				DrawMiniGameTests();
				break;

				case TestSection.eNotificaitons:
				DrawNotificationTests();
				break;

				case TestSection.eAchievments:
				DrawAchievementTests();
				break;

				// The menu closes the layout groups itself and returns early, so it gets no Back
				// button.
				default :
				DrawSectionSettings();
				GUILayout.EndHorizontal();
				GUILayout.EndArea();
				return;
			}

			GUILayout.EndHorizontal();

			if(GUILayout.Button("Back"))
			{
				eCurrentSection = TestSection.eNone;
			}

			GUILayout.EndArea();
		}

		void DrawSectionSettings()
		{
			if(GUILayout.Button("Objectives"))
			{
				eCurrentSection = TestSection.eObjectives;
			}

			if(GUILayout.Button("Notifications"))
			{
				eCurrentSection = TestSection.eNotificaitons;
			}

			if(GUILayout.Button("Mini Games"))
			{
				eCurrentSection = TestSection.eMiniGames;
			}

			if(GUILayout.Button("Achievements"))
			{
				eCurrentSection = TestSection.eAchievments;
			}
		}

		void DrawMiniGameTests()
		{
			// One column per EnumMiniGames value, showing Unlock or Lock depending on the saved
			// state.
			foreach(EnumMiniGames eMinigame in System.Enum.GetValues(typeof(EnumMiniGames)))
			{
				GUILayout.BeginVertical();
				GUILayout.Label(""+eMinigame);
				// Read once before drawing, so a click flips the state but the other button
				// appears only on the next GUI pass.
				bool bIsUnlocked = DataStorage.HasUnlockedMinigame(eMinigame);
				if(!bIsUnlocked)
				{
					if(GUILayout.Button("Unlock"))
					{
						DataStorage.SetUnlockStateMinigame(eMinigame,true);
					}
				}

				if(bIsUnlocked)
				{
					if(GUILayout.Button("Lock"))
					{
						DataStorage.SetUnlockStateMinigame(eMinigame,false);
					}
				}

				if(GUILayout.Button("Show UI"))
				{
					UIController.ShowMiniGameScreen(eMinigame);
				}

				if(GUILayout.Button("Set Score"))
				{
					// Integer Random.Range excludes its upper bound, so scores fall between 0 and
					// 99998.
					UIController.SetMiniGameScore(eMinigame,Random.Range(0, 99999));
				}

				if(GUILayout.Button("Show Results (WIN)"))
				{
					UIController.ShowResultsScreen(true, Random.Range(0, 99999),eMinigame);
				}

				if(GUILayout.Button("Show Results (LOSE)"))
				{
					UIController.ShowResultsScreen(false, Random.Range(0, 99999),eMinigame);
				}

				if(GUILayout.Button("Set Random Value Bar"))
				{
					// Float Random.Range includes both ends, giving a fill from 0 to 1.
					UIController.SetMiniGameValueBar(Random.Range(0.0f,1.0f));
				}

				if(GUILayout.Button("Hide Results"))
				{
					UIController.HideResultsScreen();
				}
				GUILayout.EndVertical();
			}

			GUILayout.BeginVertical();
			if(GUILayout.Button("Hide MiniGame Screen"))
			{
				UIController.HideMiniGameScreen();
			}
			
			if(GUILayout.Button("Flash Score"))
			{
				UIController.FlashMiniGameScore();
			}
			
			if(GUILayout.Button("Countdown"))
			{
				UIController.StartMiniGameCountdown();
			}
			GUILayout.EndVertical();
		}

		void DrawObjectiveTests()
		{
			ObjectiveController.GetObjectiveList();
			if(GUILayout.Button("Complete Assembly Hall"))
			{
				Messenger.Broadcast(Events.OBJECTIVE_ASSEMBLY_HALL);
			}

			GUILayout.BeginVertical();
			// One button per prank type, stacked in a column; the time capsule pieces get a second
			// column.
			foreach(DataStorage.PrankType pt in System.Enum.GetValues(typeof(DataStorage.PrankType)))
			{
				if(GUILayout.Button("Collect "+ pt))
				{
					DataStorage.CollectPrank(pt);
				}
			}
			GUILayout.EndVertical();

			GUILayout.BeginVertical();
			foreach(DataStorage.TimeCapsulePiece tcp in System.Enum.GetValues(typeof(DataStorage.TimeCapsulePiece)))
			{
				if(GUILayout.Button("Collect "+ tcp))
				{
					DataStorage.CollectTimePiece(tcp);
				}
			}
			GUILayout.EndVertical();

			if(GUILayout.Button("Stop Will"))
			{
				Messenger.Broadcast(Events.OBJECTIVE_STOP_WILL);
			}

			if(GUILayout.Button("Reset"))
			{
				// Wipes every saved PlayerPrefs key, not just objective data.
				PlayerPrefs.DeleteAll();
			}


		}

		void DrawAchievementTests ()
		{
		}

		void DrawNotificationTests()
		{
			if(GUILayout.Button("Show Notification"))
			{
				UIController.ShowNotificationPopup("Lorum Ipsum",4.0f);
			}

			if(GUILayout.Button("Show Achievement Unlock"))
			{
				UIController.ShowAchievement("2809");
			}

			if(GUILayout.Button("Show Subtitle"))
			{
				// Integer range 0 to 4, cast straight to the EnumCharacter values numbered 0
				// through 4.
				EnumCharacter eChar = (EnumCharacter)Random.Range(0, 5);
				UIController.ShowSubtitle("Lorum Ipsum",eChar, 2.0f);
			}
		}
	}
}
