// The level RapBattle: the rappers, the cameras, the segments run by the PlayMaker FSM, the round UI, and the card flow.
using System;
using RapBattle;
using RootMotion.FinalIK;
using UnityEngine;

public static partial class Levels
{
	static void RapBattle()
	{
		// Each rapper is a root object with a tag and an Animator; all three are made by this
		// helper, but only Mitchell and Will are kept for the IK and positions below.
		CheatWin(EnumMiniGames.RAPBATTLE);
		Func<string, string, GameObject> rapper = (name, tag) =>
		{
			GameObject g = Make(name);
			g.tag = tag;
			g.AddComponent<Animator>();
			return g;
		};
		// Becky gets no IK or pose targets here; she is found by her tag only.
		GameObject mitchell = rapper("Mitchell", "RapMitchell"), will = rapper("Will", "RapWill");
		rapper("Becky", "RapBecky");
		foreach (GameObject g in new[] { mitchell, will })
		{
			g.AddComponent<FullBodyBipedIK>();
			// The win and lose poses are children of the rapper, so they move with him.
			Transform win = Make("WinPose", g).transform, lose = Make("LosePose", g).transform;
			// Each Set hands back the component it set, so the calls nest. Both hands share one
			// target per outcome. Mitchell is set as HUMAN and Will as COMPUTER, matching the
			// human and computer damage positions given to the effects controller further down.
			Set(Set(Set(Set(Set(g.AddComponent<IKControl>(), "ikLeftHandWin", win), "ikRightHandWin", win), "ikLeftHandLose", lose), "ikRightHandLose", lose), "playerType", g == mitchell ? eWinnerType.HUMAN : eWinnerType.COMPUTER);
		}
		// The rappers stand four units apart on x, at z 5, where the card flow's WillsHand spot
		// follows Will.
		mitchell.transform.position = new Vector3(-2, 0, 5);
		will.transform.position = new Vector3(2, 0, 5);

		RapBattleCameraController cams = Make("Cameras").AddComponent<RapBattleCameraController>();
		// Each shot name is both the child's name and the controller field it fills. The main loop
		// later finds "twoShot" by this child name, so renaming a shot here breaks that lookup.
		// Every shot camera is tagged MainCamera.
		foreach (string shot in new[] { "wideShot", "twoShot", "beckyExtremeCloseup", "beckyMediumCloseup", "mitchellMediumCloseup", "willMediumCloseup" })
		{
			GameObject c = Make(shot, cams.gameObject);
			c.tag = "MainCamera";
			c.AddComponent<Camera>();
			Set(cams, shot, c.AddComponent<RapBattleCamera>());
		}

		GameObject segments = Make("Segments");
		segments.AddComponent<RoundStartSegment>();
		segments.AddComponent<ShowWinnerStartSegment>();
		segments.AddComponent<ShowBattleSegment>();
		segments.AddComponent<ShowAudienceSegment>();
		segments.AddComponent<ShowBeckyExtremeSegment>();
		segments.AddComponent<ShowBeckyWideSegment>();
		segments.AddComponent<global::RapBattle.SegmentController>();

		// The FSM asset's content: each end event moves on to the next shot, round after round.
		GameObject flowGo = Make("Flow");
		PlayMakerFSM fsm = flowGo.AddComponent<PlayMakerFSM>();
		RapBattleFlowController flow = flowGo.AddComponent<RapBattleFlowController>();
		fsm.FsmName = "RapBattle";
		// Initialise has no action bound; the other states each call one of the flow controller's
		// show methods.
		fsm.AddState("Initialise");
		fsm.AddState("AudienceWide", flow.FSMShowAudienceWide);
		fsm.AddState("BeckyExtreme", flow.FSMShowBeckyExtreme);
		fsm.AddState("RoundStart", flow.FSMShowRoundStart);
		fsm.AddState("Winner", flow.FSMShowWinner);
		fsm.AddState("Battle", flow.FSMShowBattle);
		fsm.AddState("BeckyMedium", flow.FSMShowBeckyMedium);
		// The states run in a loop: RoundStart, Winner, Battle and BeckyMedium repeat each round
		// until OnShowGameOver sends BeckyMedium back to AudienceWide instead of RoundStart.
		fsm.AddTransition("Initialise", "OnInitialiseComplete", "AudienceWide");
		fsm.AddTransition("AudienceWide", "OnAudienceReactionComplete", "BeckyExtreme");
		fsm.AddTransition("BeckyExtreme", "OnShowBeckyExtremeComplete", "RoundStart");
		fsm.AddTransition("RoundStart", "OnPlayerSelectedOption", "Winner");
		fsm.AddTransition("Winner", "OnShowWinnerComplete", "Battle");
		fsm.AddTransition("Battle", "OnShowBattleComplete", "BeckyMedium");
		fsm.AddTransition("BeckyMedium", "OnShowBeckyMediumComplete", "RoundStart");
		fsm.AddTransition("BeckyMedium", "OnShowGameOver", "AudienceWide");

		Make("RapBattleManager").AddComponent<RapBattleManager>();

		// The round UI: start and restart screens, the option buttons, both picks and both sets of hearts.
		GameObject ui = Make("RapUI");
		Func<string, GameObject, GameObject> button = (name, parent) =>
		{
			GameObject b = Make(name, parent);
			b.AddComponent<tk2dUIItem>();
			return b;
		};
		GameObject start = button("StartButton", ui);
		// The start button is made inactive; the StartScreen keeps its tk2dUIItem.
		start.SetActive(false);
		Set(Make("StartScreen", ui).AddComponent<StartScreen>(), "uiItem", start.GetComponent<tk2dUIItem>());
		GameObject restart = Make("RestartScreen", ui);
		Set(Set(restart.AddComponent<RestartScreen>(), "restartBtn", button("RestartButton", restart).GetComponent<tk2dUIItem>()), "victoryText", Make("VictoryText", restart).AddComponent<tk2dTextMesh>());

		GameObject choices = Make("Choices", ui);
		PlayerSelect select = choices.AddComponent<PlayerSelect>();
		// The option buttons rest at offScreenPos, five units below, and a chosen one moves to the
		// PickedSpot transform.
		Set(Set(select, "offScreenPos", new Vector3(0, -5, 0)), "selectedButtonTargetPos", Make("PickedSpot", choices).transform);
		foreach (ePlayerOption o in new[] { ePlayerOption.ROCK, ePlayerOption.PAPER, ePlayerOption.SCISSORS })
		{
			// The name is the option's first letter plus the rest in lower case, so ROCK gives
			// "Rock". The field set on the next lines is then "btn" plus that name, "btnRock".
			GameObject b = Make(o.ToString().Substring(0, 1) + o.ToString().Substring(1).ToLower(), choices);
			// Each button's x is its option's enum number minus 3, so the three sit one unit apart
			// in enum order.
			b.transform.localPosition = new Vector3((int)o - 3, 0, 0);
			Set(select, "btn" + b.name, Set(b.AddComponent<PlayerOptionButton>(), "buttonOption", o));
		}
		GameObject humanPick = Make("HumanPick", ui);
		Set(humanPick.AddComponent<HumanOptionButton>(), "textMesh", humanPick.AddComponent<tk2dTextMesh>());
		GameObject computerUI = Make("ComputerUI", ui), computerPick = Make("ComputerPick", computerUI);
		Set(computerUI.AddComponent<ComputerPlayerUI>(), "optionButton", Set(computerPick.AddComponent<ComputerOptionButton>(), "textMesh", computerPick.AddComponent<tk2dTextMesh>()));
		Action<string, Type> hearts = (name, type) =>
		{
			GameObject h = Make(name, ui);
			// Every health UI gets three hearts, all starting on the sprite "heart_full".
			tk2dSprite[] icons = new tk2dSprite[3];
			for (int i = 0; i < 3; i++)
			{
				icons[i] = Make("Heart" + (i + 1), h).AddComponent<tk2dSprite>();
				icons[i].spriteName = "heart_full";
			}
			// AddComponent by Type returns a plain Component; Set works by field name, so the same
			// line fills both HumanHealthUI and ComputerHealthUI.
			Set(h.AddComponent(type), "healthIcons", icons);
		};
		hearts("HumanHearts", typeof(HumanHealthUI));
		hearts("ComputerHearts", typeof(ComputerHealthUI));
		GameObject texts = Make("ScreenTexts", ui);
		ScreenTexts screenTexts = texts.AddComponent<ScreenTexts>();
		GameObject instructions = Make("Instructions", texts);
		instructions.AddComponent<TextMesh>();
		instructions.AddComponent<SetTextMesh>();
		// The screen texts are kept in the order VS, Choose, then the instructions.
		screenTexts.texts = new[] { Make("VS", texts), Make("Choose", texts), instructions };
		texts.AddComponent<ScreenController>().screenTexts = screenTexts;

		// The game's controllers: the main loop, the mini-game UI bridge, characters, sound and effects.
		GameObject game = Make("Game");
		// The main loop renders through the two-shot camera, found by its child name under the
		// camera controller.
		game.AddComponent<MainLoop>().mainCam = cams.transform.Find("twoShot").GetComponent<Camera>();
		game.AddComponent<global::RapBattle.UIController>();
		game.AddComponent<global::RapBattle.CharactersController>();
		game.AddComponent<AudioSource>();
		// The Becky start clip is given a length of 3.
		Set(game.AddComponent<SFXController>(), "rapBeckyStart", new AudioClip { length = 3 });
		GameObject damage = Make("Damage", game);
		// The damage effect starts inactive; the effects controller gets it together with the
		// positions of Mitchell (human) and Will (computer).
		damage.SetActive(false);
		Set(Set(Set(game.AddComponent<EffectsController>(), "damageEffect", damage), "humanDamagePos", mitchell.transform), "computerDamagePos", will.transform);

		// The card flow: three cards to tap, and Will's card thrown from his hand.
		GameObject cardsGo = Make("Cards");
		cardsGo.AddComponent<TapRecognizer>();
		CardController cc = cardsGo.AddComponent<CardController>();
		// Will's hand spot is a child of Will, so the thrown card starts from wherever he stands.
		cc.willsHandPos = Make("WillsHand", will);
		cc.wonCardPos = Make("WonCardSpot", cardsGo);
		// The chained assignment gives all three fields the same AnimationCurve object, an ease
		// from 0 to 1 over 0 to 1, so editing one curve later changes all three.
		cc.showWinCurve = cc.cardSelectedCurve = cc.willThrowCurveZ = AnimationCurve.EaseInOut(0, 0, 1, 1);
		cc.willThrowDuration = 1;
		cc.tapActionDuration = 0.5f;
		cc.showWinDuration = 1;
		cc.knockBackSize = cc.willThrowBackSize = 0.5f;
		cc.fallGravity = -0.01f;
		cc.selectedCardMoverLag = 0.1f;
		cc.loseFallVelocity = new Vector3(0, 0.05f, 0);
		cc.loseFallGravity = -0.01f;
		// All cards start from this spot, five units above the cards' row.
		GameObject from = Make("CardsFrom", cardsGo);
		from.transform.localPosition = new Vector3(0, 5, 0);
		Func<string, ePlayerOption, float, Card> card = (name, type, x) =>
		{
			GameObject g = Make(name, cardsGo);
			g.transform.localPosition = new Vector3(x, 0, 3);
			Card c = g.AddComponent<Card>();
			c.cardType = type;
			c.cardController = cc;
			c.cardModel = Make("Model", g).AddComponent<CardModel>();
			c.startPositionObject = from;
			c.lagToPosition = true;
			c.lagValue = c.lagValueSpin = c.throwLag = 0.1f;
			return c;
		};
		// The three player cards sit at x -1.5, 0 and 1.5, at z 3.
		cc.cards = new[] { card("RockCard", ePlayerOption.ROCK, -1.5f), card("PaperCard", ePlayerOption.PAPER, 0), card("ScissorsCard", ePlayerOption.SCISSORS, 1.5f) };
		// Will's card is a fourth card, also SCISSORS, made at the same spot as the player's
		// ScissorsCard; it is kept out of the cards array.
		cc.opponentCard = card("WillCard", ePlayerOption.SCISSORS, 1.5f);
	}
}
