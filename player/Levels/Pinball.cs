// The level Pinball: the table with the ball, flippers, holes, bumpers, soap, power-up and mirror, its camera and its controllers.
using System;
using Pinball;
using UnityEngine;

public static partial class Levels
{
	static void Pinball()
	{
		CheatWin(EnumMiniGames.PINBALL);
		GameObject table = Make("Table");
		Func<string, float, float, GameObject> at = (name, x, z) => { GameObject g = Make(name, table); g.transform.localPosition = new Vector3(x, 0, z); return g; };
		Func<int, AudioClip[]> clips = n => { AudioClip[] a = new AudioClip[n]; for (int i = 0; i < n; i++) a[i] = new AudioClip(); return a; };
		Func<GameObject, bool, GameObject> hitBox = (g, trigger) => { g.AddComponent<BoxCollider>().isTrigger = trigger; return g; };

		// The ball: Templeton curled up, behind the mirror until he is fired out.
		GameObject ball = at("Pinball", 0, 2.1f);
		ball.AddComponent<SphereCollider>();
		ball.AddComponent<Rigidbody>();
		Animator curl = ball.AddComponent<Animator>();
		PinballTempleton templeton = ball.AddComponent<PinballTempleton>();
		Set(templeton, "templetonMesh", Make("Mesh", ball));
		Set(templeton, "ballStartPosition", at("BallStart", 0, 2.1f));
		GameObject smashTarget = at("SmashTarget", 0, 2.6f);
		Set(templeton, "smashMirrorTarget", smashTarget);
		Set(templeton, "fireOutVelocity", new Vector3(0, 0, -3));
		Set(templeton, "jumpUpVector", new Vector3(0, 300, -200));
		Set(templeton, "rocketSteeringPower", 5f);
		Set(templeton, "rocketVector", new Vector3(0, 0, 2));
		Set(templeton, "animator", curl);
		templeton.trappedTimeForJiggle = 2;
		templeton.jiggleDuration = 0.2f;
		templeton.minDistanceForTrapped = 0.0001f;

		// Holes: the entry hole the ball comes back from, two plug holes (the second is every hole's exit), the toilet and its pipes, off the table.
		at("EntryHole", 0.5f, 0.2f).AddComponent<EntryHole>();
		PlugHole[] plugs = new PlugHole[2];
		for (int i = 0; i < 2; i++)
		{
			GameObject g = hitBox(at("PlugHole" + (i + 1), i == 0 ? -0.6f : 0.6f, 1.2f - i * 0.6f), true);
			plugs[i] = g.AddComponent<PlugHole>();
			plugs[i].cameraPosition = Make("CameraPosition", g);
			plugs[i].scorePlus = 100;
		}
		Set(Make("PlugHoles", table).AddComponent<PlugHoleManager>(), "plugHoles", plugs);
		hitBox(at("Toilet", 0, -0.6f), true).AddComponent<ExitHole>();
		CameraThroughPiping pipes = Make("Pipes", table).AddComponent<CameraThroughPiping>();
		pipes.pipePositions = new[] { at("Pipe1", -1, -1), at("Pipe2", -1, 0.5f), at("Pipe3", 0.5f, 0.3f) };
		Set(pipes, "timePerPoint", 0.3f);
		hitBox(at("OffTable", 0, -1.5f), true).AddComponent<OffTable>();

		// Two flippers of each kind: physics flippers on the arrow keys, and the tweened top flippers that follow them.
		foreach (bool left in new[] { true, false })
		{
			FlipperGardadex f = at(left ? "FlipperLeft" : "FlipperRight", left ? -0.3f : 0.3f, -0.9f).AddComponent<FlipperGardadex>();
			f.gameObject.AddComponent<Rigidbody>();
			Set(f, "useKey", left ? KeyCode.LeftArrow : KeyCode.RightArrow);
			f.leftFlipper = left;
			f.numFramesToApplyForce = 3;
			f.overallMultiplier = 1;
			f.forceVec = new Vector3(0, 0, 10);
			f.upHeldVec = new Vector3(0, 0, 2);
			f.downGravVec = new Vector3(0, 0, -2);
			Flipper top = at(left ? "TopFlipperLeft" : "TopFlipperRight", left ? -0.7f : 0.7f, 0.8f).AddComponent<Flipper>();
			Set(top, "useKey", left ? KeyCode.LeftArrow : KeyCode.RightArrow);
			Set(top, "rotationAmount", new Vector3(0, left ? -40 : 40, 0));
		}

		// Bumpers and the soap (its collider is a child that passes the ball on).
		Func<string, GameObject, int, Bounce> bouncer = (name, g, score) =>
		{
			Bounce b = g.AddComponent<Bounce>();
			GameObject look = Make(name + "Mesh", g);
			look.AddComponent<MeshRenderer>();
			Set(b, "visibleObject", look.transform);
			Set(b, "bounceForce", 50f);
			b.scorePlus = score;
			return b;
		};
		bouncer("Bumper1", hitBox(at("Bumper1", -0.3f, 1.5f), false), 50);
		bouncer("Bumper2", hitBox(at("Bumper2", 0.3f, 1.5f), false), 50);
		Bounce soap = bouncer("Soap", at("Soap", 0, 0.8f), 25);
		hitBox(Make("SoapCollider", soap.gameObject), false).AddComponent<SoapCollider>().parentObject = soap;

		// The camera: a rig that follows the ball and a camera in it that shakes; the look-at point and the spots the camera goes to.
		GameObject rig = Make("CameraRig");
		GameObject eye = Make("Camera", rig);
		eye.tag = "MainCamera";
		eye.AddComponent<Camera>();
		BoomShake shake = eye.AddComponent<BoomShake>();
		CameraFollow follow = rig.AddComponent<CameraFollow>();
		LookAtObject look = Make("LookAt").AddComponent<LookAtObject>();
		look.followingObject = ball;
		look.lag = 0.1f;
		look.cameraFollow = follow;
		Set(look, "xFactor", 0.5f);
		Set(look, "lookatOffsetForState", new Vector3[6]);
		follow.shakeObject = shake;
		follow.lookAtObject = look;
		follow.toiletBowlCameraPos = at("ToiletCamera", 0, -0.8f);
		follow.toiletBowlLookAtObject = at("ToiletLookAt", 0, -0.6f);
		follow.smashCamPos = at("SmashCamera", 0, 2);
		follow.smashCamLookAtObject = smashTarget;
		Set(follow, "camOffsetFromPositionForState", new[] { Vector3.zero, Vector3.zero, new Vector3(0, 0.5f, 0), Vector3.zero, Vector3.zero, Vector3.zero });
		Set(follow, "moveVelocity", new Vector3[6]);
		Set(follow, "cameraPosCube", Make("CameraPosCube", table));
		Set(follow, "lag", 0.2f);
		Set(follow, "lagThroughPipes", 0.1f);
		Set(follow, "smashCamLag", 0.05f);

		// The mirror at the top: hits left, its crack images, the collider the ball hits and the pieces it breaks into.
		MirrorController mirror = at("Mirror", 0, 2.5f).AddComponent<MirrorController>();
		mirror.mirrorObject = Make("Glass", mirror.gameObject);
		mirror.mirrorObject.AddComponent<MeshRenderer>();
		mirror.crackTextures = new System.Collections.Generic.List<Texture2D>();
		for (int i = 0; i < 4; i++) mirror.crackTextures.Add(new Texture2D(1, 1) { name = "Crack" + i });
		Set(mirror, "maxHits", 3);
		tk2dTextMesh hitsLeft = Make("HitsLeft", mirror.gameObject).AddComponent<tk2dTextMesh>();
		hitsLeft.text = "3";
		Set(mirror, "textMesh", hitsLeft);
		hitBox(Make("MirrorCollider", mirror.gameObject), false).AddComponent<MirrorCollider>();
		MirrorPieces pieces = Make("MirrorPieces", mirror.gameObject).AddComponent<MirrorPieces>();
		pieces.explodePosMiddle = mirror.gameObject;
		for (int i = 0; i < 2; i++)
		{
			GameObject p = Make("Piece" + (i + 1), pieces.gameObject);
			p.AddComponent<Rigidbody>();
			p.AddComponent<MirrorPiece>().myGravity = new Vector3(0, -5, 0);
		}
		mirror.mirrorPieces = pieces.gameObject;

		// The power-up bottle: it drops on a spawn point at a random time and, once hit, rides along with the ball as a rocket.
		PowerUp powerUp = at("PowerUp", 0, 3).AddComponent<PowerUp>();
		powerUp.spawnPoints = new[] { at("Spawn1", -0.4f, 0.4f), at("Spawn2", 0.4f, 0.6f) };
		powerUp.colliderObject = hitBox(Make("Bottle", powerUp.gameObject), true);
		powerUp.colliderObject.AddComponent<PowerUpCollider>().powerUp = powerUp;
		powerUp.hitParticles = powerUp.gameObject.AddComponent<ParticleSystem>();
		powerUp.bottleObject = powerUp.colliderObject;
		powerUp.ball = ball;
		powerUp.shakingObject = shake;
		powerUp.dropTimeMin = 5;
		powerUp.dropTimeMax = 8;
		powerUp.dropGravity = -0.01f;
		powerUp.dropFromHeight = 0.5f;
		powerUp.rocketDuration = 3;
		powerUp.zRocketOffSpeedAcceleration = 0.001f;
		powerUp.ballRocketOffset = new Vector3(0, 0.1f, 0);

		// Nudging the table (space) and the two screen halves as flipper buttons.
		JiggleTable jiggle = Make("Jiggle").AddComponent<JiggleTable>();
		jiggle.ball = templeton;
		jiggle.camFollow = follow;
		jiggle.key = KeyCode.Space;
		jiggle.jiggleForce = 2;
		jiggle.minTimeTweenJiggles = 1;
		GameObject touch = Make("Touch");
		touch.AddComponent<FingerDownDetector>();
		touch.AddComponent<FingerUpDetector>();
		touch.AddComponent<TapBehaviour>();

		// The two behind the mirror who comment on near misses, and the sound.
		OtherWorld other = Make("OtherWorld").AddComponent<OtherWorld>();
		other.mitchel = Make("Mitchel", other.gameObject);
		other.mitchel.AddComponent<Animator>();
		other.becky = Make("Becky", other.gameObject);
		other.becky.AddComponent<Animator>();
		other.timeBetweenCommentsMin = 3;
		other.timeBetweenCommentsMax = 6;
		other.minTimeBetweenComments = 2;
		GameObject sound = Make("Sound");
		sound.AddComponent<AudioSource>();
		PinballSFXController sfx = sound.AddComponent<PinballSFXController>();
		foreach (string f in new[] { "sfxOuch", "bounceHit", "mitchelVoice", "beckyVoice" }) Set(sfx, f, clips(2));
		foreach (string f in new[] { "bgMusic", "enterToiletNoise", "flipperSound", "enterToiletTempletonScream", "mirrorCrack", "mirrorExplode" }) Set(sfx, f, clips(1)[0]);

		// The game: the main loop, the screens' controller (with its own unused restart button and text) and the manager.
		MainLoop main = Make("MainLoop").AddComponent<MainLoop>();
		main.player = templeton;
		main.mainCam = eye.GetComponent<Camera>();
		main.globalFlipperWelly = 1;
		main.scoreDecreasePerSecond = 10;
		Set(main, "timeScaleChangeSpeed", 10f);
		Set(main, "timeScaleTargetForSmash", 0.2f);
		global::Pinball.UIController ui = Make("PinballUI").AddComponent<global::Pinball.UIController>();
		GameObject restart = Make("RestartButton", ui.gameObject);
		Set(ui, "restartBtn", restart.AddComponent<tk2dUIItem>());
		Set(ui, "victoryText", Make("VictoryText", ui.gameObject).AddComponent<tk2dTextMesh>());
		Make("PinballManager").AddComponent<PinballManager>();
	}
}
