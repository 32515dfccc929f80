// The level Whoopie: the ride along a closed spline with the cushion, its chaser, the follower camera and the obstacle factory.
using PathologicalGames;
using UnityEngine;

public static partial class Levels
{
	static void Whoopie()
	{
		CheatWin(EnumMiniGames.WHOOPIE);
		AnimationCurve hump = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 1), new Keyframe(1, 0));

		// The track: ten points on a circle of radius 50 round the origin, so each 0.1 of tf is the next point.
		CurvySpline track = CurvySpline.Create();
		track.name = "Track";
		track.Closed = true;
		for (int i = 0; i < 10; i++) track.Add(new Vector3(50 * Mathf.Sin(i * Mathf.PI / 5), 0, 50 * Mathf.Cos(i * Mathf.PI / 5)));

		// The cushion rides a walker; its lanes are local x -1, 0, 1 as the obstacles' are.
		SplineWalker walker = Make("Walker").AddComponent<SplineWalker>();
		walker.Spline = track;
		walker.TF = 0.1f;
		WhoopieCushion cushion = Make("Cushion", walker.gameObject).AddComponent<WhoopieCushion>();
		cushion.gameObject.AddComponent<BoxCollider>();
		cushion.splineWalkerNew = walker;
		cushion.minSpeed = 2;
		cushion.maxSpeed = 10;
		Set(cushion, "whoopieAnimator", cushion.gameObject.AddComponent<Animator>());
		Set(cushion, "bumpAnim", hump);
		Set(cushion, "bumpDuration", 0.5f);
		Set(cushion, "bumpHeight", 1f);
		// A left swipe (xPosition -1) takes the cushion to rightPos, so rightPos is the left lane.
		cushion.rightPos = Make("LeftLane", walker.gameObject);
		cushion.rightPos.transform.localPosition = new Vector3(-1, 0, 0);
		cushion.leftPos = Make("RightLane", walker.gameObject);
		cushion.leftPos.transform.localPosition = new Vector3(1, 0, 0);
		cushion.clingingWills = Make("Clingers", cushion.gameObject);
		cushion.clingingPosition = new GameObject[WhoopieCushion.kMaxClingers];
		for (int i = 0; i < cushion.clingingPosition.Length; i++)
		{
			GameObject c = cushion.clingingPosition[i] = Make("Cling" + i, cushion.clingingWills);
			c.AddComponent<ClingingPosition>();
			c.transform.localPosition = new Vector3(i % 2 == 0 ? -0.5f : 0.5f, 0.5f, i < 2 ? 0.5f : -0.5f);
		}

		// Followers behind the cushion: the camera rig (its child camera shakes) and the chasing Will.
		System.Func<string, float, SplineWalkerFollower> follower = (name, distance) =>
		{
			SplineWalkerFollower f = Make(name).AddComponent<SplineWalkerFollower>();
			f.followingObject = walker;
			f.curvySpline = track;
			f.followDistance = distance;
			f.followWithLag = true;
			f.followLag = 0.5f;
			f.doRotationToo = true;
			return f;
		};
		WhoopieCam rig = follower("CamRig", -6).gameObject.AddComponent<WhoopieCam>();
		rig.minSpeedFollowDistance = -6;
		rig.maxSpeedFollowDistance = -2;
		GameObject cam = Make("Cam", rig.gameObject);
		cam.tag = "MainCamera";
		cam.transform.localPosition = new Vector3(0, 3, 0);
		cam.AddComponent<Camera>();
		cam.AddComponent<BoomShake>().shakeSize = 0.5f;
		ChasingWill will = follower("Will", -12).gameObject.AddComponent<ChasingWill>();
		will.minChasingDistance = -12;
		will.maxChasingDistance = -4;
		will.whoopie = cushion;

		// The pool Obstacles with an obstacle (a Will who jumps on when hit) and a power-up.
		GameObject obstacle = Engine.Prefab("Obstacle", g =>
		{
			ObstacleWill o = g.AddComponent<ObstacleWill>();
			o.localObject = Make("Local", g);
			Set(o, "animator", o.localObject.AddComponent<Animator>());
			o.collider = Make("Collider", g);
			o.collider.AddComponent<BoxCollider>().isTrigger = true;
			o.collider.AddComponent<Whoopie.ObstacleTrigger>().obstacle = o;
			o.jumpingOverDuration = 0.5f;
			Set(o, "jumpOverCurve", hump);
			Set(o, "jumpOverHeight", 2f);
		});
		GameObject powerup = Engine.Prefab("Powerup", g => g.AddComponent<Whoopie.Powerup>().rotateSpeed = 90);
		SpawnPool pool = Make("Obstacles").AddComponent<SpawnPool>();
		pool.poolName = "Obstacles";
		pool.Add(obstacle.transform);
		pool.Add(powerup.transform);
		ObstacleFactory factory = Make("Factory").AddComponent<ObstacleFactory>();
		factory.whoopie = cushion;
		factory.curvySpline = track;
		factory.obstaclePrefab = obstacle;
		factory.powerupPrefab = new[] { powerup };
		factory.fakeObstacle = Make("Fake", factory.gameObject);
		factory.fakeObstacleLocal = Make("Local", factory.fakeObstacle);

		// The loop, the bridge from the UI kit's events, sound, and the controls (arrow keys and swipes).
		Whoopie.MainLoop loop = Make("MainLoop").AddComponent<Whoopie.MainLoop>();
		loop.inGameUI = uiRoot;
		loop.mainCam = cam;
		loop.whoopieCam = rig;
		loop.whoopie = cushion;
		loop.chasingWill = will;
		loop.gameObject.AddComponent<Whoopie.UIController>();
		AudioClip start = new AudioClip();
		start.name = "StartLine";
		Set(Make("SFX").AddComponent<Whoopie.SFXController>(), "startSound", start);
		GameObject controls = Make("Controls");
		controls.AddComponent<LeftRight>();
		controls.AddComponent<SwipeRecognizer>();
		controls.AddComponent<AiNoCorridor.MobileControls>();
	}
}
