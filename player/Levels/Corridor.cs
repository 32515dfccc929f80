// The level AiNoCorridor: Becky's corridor run, its corridors streamed from the pools and the layouts in Resources.
using System;
using System.Reflection;
using AiNoCorridor;
using PathologicalGames;
using UnityEngine;

public static partial class Levels
{
	static void AiNoCorridor()
	{
		CheatWin(EnumMiniGames.AINOCORRIDOR);
		Func<string, GameObject, float, GameObject> at = (name, parent, x) => { GameObject g = Make(name, parent); g.transform.localPosition = new Vector3(x, 0, 0); return g; };
		Func<string, GameObject, GameObject> trigger = (name, parent) => { GameObject g = Make(name, parent); g.tag = "AiNoCorridorDoors"; g.AddComponent<BoxCollider>(); return g; };
		Func<string, SpawnPool> pool = name => { SpawnPool p = Make(name + "Pool").AddComponent<SpawnPool>(); p.poolName = name; return p; };

		// Pieces one unit long, chained along -x (Becky's way): back attach point at +0.5, front at -0.5.
		GameObject normal = Engine.Prefab("Normal", g =>
		{
			CorridorSegmentNormal s = g.AddComponent<CorridorSegmentNormal>();
			GameObject back = at("Back", g, 0.5f);
			Set(Set(Set(s, "attachPointBack", back.transform), "attachPointFront", at("Front", g, -0.5f).transform), "obstacleSpawnPoint", back.transform);
		});
		GameObject doors = Engine.Prefab("Doors", g =>
		{
			CorridorSegmentDoors s = g.AddComponent<CorridorSegmentDoors>();
			Set(Set(s, "attachPointBack", at("Back", g, 0.5f).transform), "attachPointFront", at("Front", g, -0.5f).transform);
			GameObject right = Make("DoorRight", g);
			right.transform.localEulerAngles = new Vector3(0, 180, 0);
			Set(Set(s, "doorLeft", Make("DoorLeft", g).transform), "doorRight", right.transform);
			Set(s, "openDoorTrigger", trigger("OpenDoors", g).AddComponent<OpenDoorTrigger>());
			Set(s, "newAreaTrigger", trigger("NewArea", g).AddComponent<NewAreaEnteredTrigger>());
		});
		Func<string, AbstractObstacle.ObstacleType, GameObject> obstacle = (name, type) => Engine.Prefab(name, g =>
		{
			AbstractObstacle o = type == AbstractObstacle.ObstacleType.kBookPile ? g.AddComponent<Bookpile>() : (AbstractObstacle)g.AddComponent<GenericObstacle>();
			o.obstacleType = type;
			GameObject c = Make("Collider", g);
			c.AddComponent<BoxCollider>();
			Set(Set(Set(o, "obstacleCollider", c.AddComponent<ObstacleCollider>()), "extraObstacleColliders", new ObstacleCollider[0]), "childObstacles", new ChildObstacle[0]);
			if (type == AbstractObstacle.ObstacleType.kBookPile) { o.shakeAmount = 1f; o.holdUpWeight = 10f; o.panicIncrease = 0.4f; }
			else o.powerupObject = Make("Pickup", g);
		});
		Func<string, GameObject, GameObject> fading = (name, parent) =>
		{
			GameObject g = Make(name, parent);
			g.AddComponent<MeshRenderer>();
			g.AddComponent<BillboardUtils>();
			Set(Set(Set(g.AddComponent<WaitAndFade>(), "delayBeforeFade", 0.5f), "alphaSpeed", 2f), "maxAlpha", 1f);
			return g;
		};
		// The numbers and bubbles are indexed by FloatyScoreType (k10 .. kX2) and BubbleBackType.
		GameObject floaty = Engine.Prefab("FloatyScore", g =>
		{
			FloatyScore f = g.AddComponent<FloatyScore>();
			f.floatUpSpeed = new Vector3(0, 1, 0);
			f.hitParticles = g.AddComponent<ParticleSystem>();
			GameObject[] numbers = new GameObject[9], bubbles = new GameObject[3];
			for (int i = 0; i < numbers.Length; i++) numbers[i] = fading(((FloatyScore.FloatyScoreType)i).ToString(), g);
			for (int i = 0; i < bubbles.Length; i++) bubbles[i] = fading(((FloatyScore.BubbleBackType)i).ToString(), g);
			Set(Set(Set(f, "number", numbers), "bubbleBack", bubbles), "runSpeedMultiplier", 0.5f);
		});

		SpawnPool corridors = pool("Corridors");
		corridors.Add(normal.transform);
		corridors.Add(doors.transform);
		GameObject area = Engine.Prefab("CorridorArea", g => {});
		pool("Areas").Add(area.transform);
		SpawnPool obstacles = pool("Obstacles");
		obstacles.Add(obstacle("Bookpile", AbstractObstacle.ObstacleType.kBookPile).transform);
		obstacles.Add(obstacle("Collectible", AbstractObstacle.ObstacleType.kCollectible).transform);
		obstacles.Add(obstacle("WoodenJumper", AbstractObstacle.ObstacleType.kWoodenSweater).transform);
		pool("FloatyScores").Add(floaty.transform);

		// The lanes, left to right as Becky runs.
		GameObject channels = Make("Channels");
		channels.tag = "AiNoCorridorChannels";
		Transform[] lanes = new Transform[3];
		for (int i = 0; i < 3; i++) { lanes[i] = Make("Lane" + i, channels).transform; lanes[i].localPosition = new Vector3(0, 0, (i - 1) * 0.6f); }
		channels.AddComponent<Channels>().channels = lanes;

		// Becky with her collider controllers (normal and with the shield) and the wooden shield.
		GameObject becky = Make("Becky");
		Animator animator = becky.AddComponent<Animator>();
		animator.state = "Base Layer.IdleWalkRun";
		AiNoCorridorBeckyController runner = becky.AddComponent<AiNoCorridorBeckyController>();
		Func<string, GameObject> collider = name =>
		{
			GameObject g = Make(name, becky);
			g.AddComponent<BoxCollider>();
			g.AddComponent<BeckyColliderController>().beckyObject = becky;
			return g;
		};
		runner.normalCollider = collider("BeckyCollider");
		runner.colliderWithShield = collider("ShieldCollider");
		GameObject shield = Make("Shield", becky);
		ShieldOnPlayer sop = shield.AddComponent<ShieldOnPlayer>();
		sop.becky = becky;
		sop.actualShield = Make("WoodenShield", shield);
		sop.gotParticles = shield.AddComponent<ParticleSystem>();
		sop.particlesOnShield = shield.AddComponent<ParticleSystem>();
		sop.shieldDuration = 5f;
		sop.timeBeforeEndForFlash = 1.5f;
		shield.AddComponent<ZoomAndPopup>();
		shield.AddComponent<EmptyObjectUtils>();
		FlashObject flash = shield.AddComponent<FlashObject>();
		flash.objectToFlash = sop.actualShield;
		flash.timeBetweenFlashes = 0.15f;
		runner.woodenShield = shield;
		runner.maxVelocityPerSecond = 3.5f;
		runner.panicCooldownSpeed = 0.05f;
		runner.kTimeScoreMultiplier = 10f;
		runner.kMinTimeBetweenJumps = 0.3f;
		AnimationCurve rise = AnimationCurve.Linear(0, 0, 1, 1);
		Set(Set(Set(Set(runner, "animator", animator), "maxHeight", 0.6f), "laneTransitionSpeed", 0.25f), "accelerationCurve", rise);
		Set(Set(Set(runner, "accDecreaseWhenHitWall", 0.5f), "accelerationModifierWhenHitObstacle", 0.8f), "laneSwapLeftCurve", rise);
		Set(Set(runner, "laneSwapRightCurve", rise), "jumpCurve", new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 1), new Keyframe(1, 0)));
		Set(runner, "sideJumpCurve", new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 0.3f), new Keyframe(1, 0)));

		// The corridor: the start piece Becky stands on, the end piece placed after the last door.
		GameObject start = Make("CorridorStart");
		Set(start.AddComponent<CorridorSegmentStart>(), "attachPointFront", at("Front", start, -1f).transform);
		GameObject end = Make("CorridorEnd");
		Set(end.AddComponent<CorridorSegmentEnd>(), "attachPointBack", at("Back", end, 0.5f).transform);
		SegmentController segments = Make("SegmentController").AddComponent<SegmentController>();
		Set(Set(Set(segments, "corridorSegmentStartArea", start), "corridorSegmentEnd", end), "maxCorridorSections", 15);
		Set(Set(Set(segments, "corridorSegmentNormalPrefab", normal), "corridorSegmentDoorsPrefab", doors), "corridorAreaPrefab", area);

		// Layouts in name order: 1 tutorial, 2 easy, 2 medium, 2 hard.
		AreaDataController areas = Make("AreaDataController").AddComponent<AreaDataController>();
		areas.tutorialCount = 1; areas.easyCount = 2; areas.mediumCount = 2; areas.hardCount = 2;
		areas.beckyScript = runner;
		areas.debugLog = true;

		// The camera rides on the tracking point, so BoomShake's local shake comes back to it.
		GameObject tracking = Make("CameraTrackingPoint");
		CameraTrackingPoint ctp = tracking.AddComponent<CameraTrackingPoint>();
		ctp.offset = new Vector3(1.5f, 1f, 0);
		ctp.offsetStart = new Vector3(-1.5f, 1f, 0);
		ctp.startCamMove = new Vector3(0.005f, 0, 0);
		Set(Set(ctp, "lagSpeed", new Vector3(0.1f, 0.1f, 0.1f)), "lagSpeedTurnAround", new Vector3(0.05f, 0.05f, 0.05f));
		GameObject cam = Make("Camera", tracking);
		cam.tag = "MainCamera";
		cam.AddComponent<BoomShake>();

		MainLoop main = Make("MainLoop").AddComponent<MainLoop>();
		main.mainCam = cam.AddComponent<Camera>();
		main.becky = becky;
		main.scoreFlashAmount = 100;
		Set(Set(main, "cameraScript", ctp), "floatyScorePrefab", floaty);

		// Every sound the controller plays: one silent clip each.
		GameObject sfx = Make("SFXController");
		sfx.AddComponent<AudioSource>();
		SFXController sounds = sfx.AddComponent<SFXController>();
		foreach (FieldInfo f in typeof(SFXController).GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
			if (f.FieldType == typeof(AudioClip)) f.SetValue(sounds, new AudioClip { name = f.Name });
			else if (f.FieldType == typeof(AudioClip[])) f.SetValue(sounds, new[] { new AudioClip { name = f.Name } });
		sounds.kMinTimeTilNextTannoy = 10f;
		sounds.kMaxTimeTilNextTannoy = 20f;
		sounds.kChanceOfJumpComment = 3;
		sounds.kChanceOfCrashComment = 3;

		Make("CorridorUI").AddComponent<UIController>();
		GameObject controls = Make("Controls");
		controls.AddComponent<SwipeRecognizer>();
		controls.AddComponent<MobileControls>();
		Make("AiNoCorridorManager").AddComponent<AiNoCorridorManager>();
	}
}
