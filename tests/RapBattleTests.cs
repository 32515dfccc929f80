// The rap battle: the segment flow run by the FSM (J28), the card flow (J29), the winner rule, the hearts and the restart.
using System;
using System.Linq;
using System.Text.RegularExpressions;
using RapBattle;
using Xunit;

/// <summary>
/// Each test but the two in-process ones starts the player on the RapBattle level through Play.Run
/// and asserts on its printed log. WinnerRule and ScoreGoes call RapBattleData and MainLoop
/// directly.
/// </summary>
public class RapBattleTests
{
	/// <summary>
	/// Waits, closes the how-to panel and waits again, so the start button is reachable before the
	/// first round.
	/// </summary>
	const string Begin = "wait 1; click HowToClose; wait 4; ";
	/// <summary>
	/// The player always picks Paper. The computer's pick is printed, then the 12 second wait gives
	/// the segment chain time to come back round to RoundStart.
	/// </summary>
	const string Round = "wait 2; click Paper; wait 3; text ComputerPick; wait 12; ";
	/// <summary>
	/// Dumps all six heart sprites, three per side, so Empty can count the ones reported as
	/// heart_empty.
	/// </summary>
	const string Hearts = "sprite HumanHearts/Heart1; sprite HumanHearts/Heart2; sprite HumanHearts/Heart3; sprite ComputerHearts/Heart1; sprite ComputerHearts/Heart2; sprite ComputerHearts/Heart3; ";

	/// <summary>
	/// Counts matches over the whole output, so several Hearts dumps add up. For example, two dumps
	/// that each show one empty human heart give 2.
	/// </summary>
	static int Empty(string output, string side) { return Regex.Matches(output, "sprite " + side + "Hearts/Heart\\d: heart_empty").Count; }


	/// <summary>
	/// One full round, from the initialise transition to the return to RoundStart, with a single
	/// heart lost by the loser.
	/// </summary>
	[Fact]
	public void SegmentFlowPlaysARound()
	{
		string o = Play.Run("RapBattle", Begin + "active StartButton; click StartButton; wait 3; " + Round + Hearts);
		Assert.DoesNotContain("Exception", o);
		Play.InOrder(o, "FSM RapBattle: Initialise -> AudienceWide (OnInitialiseComplete)", "StartButton is shown", "StartScreen::HandleReleaseStart",
			"AudienceWide -> BeckyExtreme", "BeckyExtreme -> RoundStart", "PlayerSelect: PAPER", "RoundStart -> Winner (OnPlayerSelectedOption)",
			"Winner -> Battle", "Battle -> BeckyMedium", "BeckyMedium -> RoundStart (OnShowBeckyMediumComplete)");
		// Takes the first printed computer pick. Because the player picked Paper, only Rock or
		// Scissors is accepted, so this round cannot be a tie.
		string pick = Regex.Match(o, "text ComputerPick: (\\w+)").Groups[1].Value;
		Assert.Contains(pick, new[] { "Rock", "Scissors" });
		// Paper beats Rock, so the human wins exactly when the computer showed Rock.
		bool humanWon = pick == "Rock";
		Assert.Contains(humanWon ? "ShowCamera=MITCHELL_MEDIUM" : "ShowCamera=WILL_MEDIUM", o);
		// The loser has one empty heart and the winner none. For a Rock pick, that gives Human 0
		// and Computer 1.
		Assert.Equal(humanWon ? 0 : 1, Empty(o, "Human"));
		Assert.Equal(humanWon ? 1 : 0, Empty(o, "Computer"));
	}

	/// <summary>
	/// A second pick made 5 frames after the first must not register.
	/// </summary>
	[Fact]
	public void ASecondTapWhileThePickMovesIsIgnored()
	{
		string o = Play.Run("RapBattle", Begin + "click StartButton; wait 5; click Paper; frames 5; click Rock; wait 3; active Rock; active Paper");
		// One handler log line means the Rock tap was dropped while the Paper pick was still in
		// motion.
		Assert.Single(Regex.Matches(o, "PlayerSelect::HandleButtonSelect"));
		Assert.Contains("text RapUI/HumanPick: Paper", o);
		Play.InOrder(o, "Rock is shown", "Paper is hidden");
	}

	[Fact]
	public void CardFlowShowsTheWinner()
	{
		// ScissorsCard and Will are tapped before RockCard. The single "Tapped on" line, for
		// RockCard, shows those earlier taps went unrecorded.
		string o = Play.Run("RapBattle", "frames 3; get RapUI/ScreenTexts/Instructions TextMesh.text; click HowToClose; wait 1; tap ScissorsCard; wait 3; tap Will; tap RockCard; wait 1; where PaperCard; where RockCard; wait 8; anim Mitchell; anim Will");
		Assert.DoesNotContain("Exception", o);
		Play.InOrder(o, "MainLoop - SHOW HOW TO", "MainLoop SetState kDoing321", "MainLoop SetState kInPlay", "show Cards/RockCard", "show Cards/ScissorsCard");
		Assert.Contains("Instructions TextMesh.text = PLAY ROCK PAPER SCISSORS", o);
		Assert.Single(Regex.Matches(o, "Tapped on"));
		Play.InOrder(o, "Tapped on RockCard", "show Cards/WillCard", "show RapUI/ScreenTexts/VS", "ShowCamera=MITCHELL_MEDIUM");
		// PaperCard sits at x 0.0 with a negative y. RockCard is checked at x -1.5, y 0.0.
		Assert.Matches("PaperCard at \\(0\\.0, -\\d", o);
		Assert.Contains("RockCard at (-1.5, 0.0,", o);
		Assert.Contains("anim Mitchell: TriggerShowWinner GoToRock", o);
		// Will's animator reports nothing after the colon. Carriage returns are stripped so the
		// match holds on either line ending.
		Assert.Contains("anim Will: \n", o.Replace("\r", ""));
	}

	/// <summary>
	/// Runs in-process. The sent game is nullable, so if no message arrives, the final Assert.Equal
	/// compares against null and fails.
	/// </summary>
	[Fact]
	public void ScoreGoesToTheRapBattleDisplay()
	{
		SELTADEX.EnumMiniGames? sent = null;
		Callback<SELTADEX.EnumMiniGames, int> shown = (game, score) => sent = game;
		// The listener is registered through static Messenger calls, so it is removed right after
		// AddScore to keep it from seeing later messages.
		Messenger<SELTADEX.EnumMiniGames, int>.AddListener(Events.UI_MINI_GAME_UPDATE_SCORE, shown);
		new global::RapBattle.MainLoop().AddScore(0);
		Messenger<SELTADEX.EnumMiniGames, int>.RemoveListener(Events.UI_MINI_GAME_UPDATE_SCORE, shown);
		Assert.Equal(SELTADEX.EnumMiniGames.eRapBattle, sent);
	}

	[Fact]
	public void WinnerRuleGivesTiesToThePlayerAndNoPickToTheComputer()
	{
		// Both picks are written through static setters before each read. Every call overwrites
		// both picks, so earlier calls leave nothing behind.
		Func<ePlayerOption, ePlayerOption, eWinnerType> winner = (player, computer) =>
		{
			RapBattleData.SetPlayerSelectedOption(player);
			RapBattleData.SetComputerSelectedOption(computer);
			return RapBattleData.GetWinnerType();
		};
		// Equal picks give HUMAN, but NONE against NONE gives COMPUTER. TIMEOUT loses to a real
		// pick.
		Assert.Equal(eWinnerType.HUMAN, winner(ePlayerOption.ROCK, ePlayerOption.ROCK));
		Assert.Equal(eWinnerType.COMPUTER, winner(ePlayerOption.PAPER, ePlayerOption.SCISSORS));
		Assert.Equal(eWinnerType.COMPUTER, winner(ePlayerOption.TIMEOUT, ePlayerOption.ROCK));
		Assert.Equal(eWinnerType.COMPUTER, winner(ePlayerOption.NONE, ePlayerOption.NONE));
	}

	/// <summary>
	/// Plays a game to its end, restarts it, plays one more round, then restarts from the settings.
	/// </summary>
	[Fact]
	public void HeartsRunOutThenRestartGivesFullHearts()
	{
		// Each side has three hearts and each round costs the loser one. After four rounds at most
		// two hearts per side can be gone, so the fifth round at the latest empties one side.
		string rounds = string.Concat(Enumerable.Repeat(Round, 5));
		string o = Play.Run("RapBattle", Begin + "click StartButton; wait 3; " + rounds + "wait 5; active StartButton; active RestartButton; " + Hearts
			+ "click RestartButton; wait 5; " + Hearts + "click StartButton; wait 3; " + Round + Hearts + "click BtnSettings; click SettingsRestart; wait 1");
		Assert.DoesNotContain("Exception", o);
		// There are three level loads: the first start, the restart button and the settings
		// restart. Splitting on them gives 4 pieces, with piece 0 holding what came before the
		// first load.
		string[] games = o.Split(new[] { "level RapBattle loaded" }, StringSplitOptions.None);
		Assert.Equal(4, games.Length);

		// No pick is ever a tie, one side loses a heart a round, and the game ends when a side has none.
		string first = games[1];
		// The player always shows Paper, so no computer Paper means no round in the first game was
		// a tie.
		foreach (Match m in Regex.Matches(first, "text ComputerPick: (\\w+)")) Assert.NotEqual("Paper", m.Groups[1].Value);
		Play.InOrder(first, "BeckyMedium -> AudienceWide (OnShowGameOver)", "GameOver=True", "ShowEnding", "show RapUI/RestartScreen/RestartButton",
			"StartButton is hidden", "RestartButton is shown");
		// XOR: exactly one side shows all three hearts empty in the first game's dump.
		Assert.True(Empty(first, "Human") == 3 ^ Empty(first, "Computer") == 3);

		// The restart: no how-to again, full hearts, and a round costs one heart only.
		string second = games[2];
		Assert.Contains("MainLoop - SHOW 3-2-1", second);
		Assert.DoesNotContain("SHOW HOW TO", second);
		Assert.Contains("HEALTH::Human=3 : Computer=3", second);
		Assert.Single(Regex.Matches(second, "RoundStart -> Winner"));
		// After the restart the hearts start full, so the one round played leaves exactly one
		// empty heart in total.
		Assert.Equal(1, Empty(second, "Human") + Empty(second, "Computer"));

		// The settings' restart reloads the rap battle.
		Assert.Contains("UIController recieves event - UI_MINI_GAME_PLAY_AGAIN", second);
	}
}
