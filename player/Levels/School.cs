// The levels "Corridor - expanded" (the school), Interstitial (its loader) and Music_room (the room loaded into the school).
// School objects, all under the root "[school]" passed to SchoolCutscenes (the singletons "[SchoolSceneManager]", "[GameStateManager]" are roots): characters under "Characters" named and tagged
// Mitchell (Player-Mitchell, the primary), Becky, Templeton, Abercrombie, Will (Player-<Name>), each with NavMeshAgent,
// NavMeshObstacle, NavAgentController (Becky and Templeton also FollowLeader); "[Navigation]" NavigationController;
// "[Cameras]" CameraController with a SchoolCamera per stage ("Cam<Stage>", tagged MainCamera, looking down from above);
// "[CharacterPositions]" CharacterPositionController with the stages; "[Collectables]" CollectableController (its
// cutsceneController and cutsceneAfterFinalPrank are for the cutscene part to set); "[root_corridor]" the corridor's GameRoom.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Levels
{
	static readonly string[] schoolCast = { "Mitchell", "Becky", "Templeton", "Abercrombie", "Will" };

	static void School()
	{
		GameObject level = Make("[school]");
		Func<string, GameObject, Vector3, GameObject> at = (n, p, v) => { GameObject g = Make(n, p); g.transform.position = v; return g; };
		Func<string, GameObject, Vector3, Vector3, int, BoxCollider> box = (n, p, v, size, layer) =>
		{
			BoxCollider c = at(n, p, v).AddComponent<BoxCollider>();
			c.size = size;
			c.gameObject.layer = layer;
			return c;
		};
		int floorLayer = LayerMask.NameToLayer("Floor"), doorLayer = LayerMask.NameToLayer("NavDoor"), collectLayer = LayerMask.NameToLayer("Collectables");
		// The managers are roots, as the singletons keep their objects across level loads.
		if (UnityEngine.Object.FindObjectOfType(typeof(SchoolSceneManager)) == null) Make("[SchoolSceneManager]").AddComponent<SchoolSceneManager>();
		if (UnityEngine.Object.FindObjectOfType(typeof(GameStateManager)) == null) Make("[GameStateManager]").AddComponent<GameStateManager>();

		// The floor, and the girls' toilet: floor on the nav mesh layer only girls may walk.
		NavMesh.areas.Clear();
		BoxCollider floor = box("Floor", level, new Vector3(0, -0.05f, 0), new Vector3(40, 0.1f, 40), floorLayer);
		box("GirlsToilet", level, new Vector3(12, -0.04f, -8), new Vector3(4, 0.1f, 4), floorLayer);
		int toilet = NavMesh.GetNavMeshLayerFromName("GirlsToilet");
		NavMesh.areas.Add(new KeyValuePair<Bounds, int>(new Bounds(new Vector3(12, 0, -8), new Vector3(4, 1, 4)), toilet));

		// The characters.
		GameObject cast = Make("Characters", level);
		Dictionary<string, NavAgentController> agents = new Dictionary<string, NavAgentController>();
		for (int i = 0; i < schoolCast.Length; i++)
		{
			GameObject c = at(schoolCast[i], cast, new Vector3(-4 + i, 0, -6));
			c.tag = "Player-" + schoolCast[i];
			c.layer = LayerMask.NameToLayer("Characters");
			CapsuleCollider body = c.AddComponent<CapsuleCollider>();
			body.center = new Vector3(0, 1, 0);
			NavMeshAgent agent = c.AddComponent<NavMeshAgent>();
			agent.stoppingDistance = 0.1f;
			agent.walkableMask = schoolCast[i] == "Becky" ? -1 : ~(1 << toilet);
			c.AddComponent<NavMeshObstacle>().enabled = false;
			agents[schoolCast[i]] = c.AddComponent<NavAgentController>();
		}
		agents["Mitchell"].runOnDoubleTap = true;
		foreach (string n in new[] { "Becky", "Templeton" })
		{
			FollowLeader f = agents[n].gameObject.AddComponent<FollowLeader>();
			f.agentController = agents[n];
			f.leader = agents["Mitchell"].GetComponent<NavMeshAgent>();
			f.leaderOffset = new Vector3(n == "Becky" ? 1 : -1, 0, -1);
		}

		// Click to move.
		NavigationController nav = Make("[Navigation]", level).AddComponent<NavigationController>();
		Set(nav, "navigationLayerMask", (LayerMask)((1 << floorLayer) | (1 << doorLayer) | (1 << collectLayer) | (1 << LayerMask.NameToLayer("TriggerInteraction"))));
		Set(nav, "navigationSuppressionMask", (LayerMask)0);
		nav.agentController = agents["Mitchell"];
		Set(nav, "primaryController", agents["Mitchell"]);
		Set(nav, "otherControllers", new[] { agents["Becky"] });
		Set(nav, "marker", Make("Marker", level).transform);
		Set(nav, "totalNavArea", floor);
		nav.camera2D = Make("Camera2D", level).AddComponent<Camera>();

		// A door between the start and the pranks.
		NavDoorController door = at("[Door]", level, new Vector3(-4, 0, -1)).AddComponent<NavDoorController>();
		Func<string, float, float, NavDoor> side = (n, z, to) =>
		{
			NavDoor d = box(n, door.gameObject, new Vector3(-4, 0, z), new Vector3(1, 2, 0.2f), doorLayer).gameObject.AddComponent<NavDoor>();
			d.GetComponent<BoxCollider>().center = new Vector3(0, 1, 0);
			d.navDestination = at(n + "Dest", door.gameObject, new Vector3(-4, 0, to)).transform;
			return d;
		};
		Set(door, "doorSide1", side("DoorFront", -1.3f, 0.5f));
		Set(door, "doorSide2", side("DoorBack", -0.7f, -2.5f));
		Set(door, "door1", at("Leaf", door.gameObject, new Vector3(-4, 1, -1)).transform);

		// The collectables: six of each kind in the scene, and the showcase that shows one collected (set up before the stages start).
		CollectableController shown = Make("[Collectables]", level).AddComponent<CollectableController>();
		shown.gameObject.AddComponent<AudioSource>();
		Set(shown, "bgSprite", Make("BG", shown.gameObject).AddComponent<tk2dSprite>());
		Set(shown, "itemCountTextMesh", Make("ItemCount", shown.gameObject).AddComponent<tk2dTextMesh>());
		string[] showFields = { "", "tulipItem", "ropeItem", "mirrorItem", "whoopieItem", "inquisitorItem", "queenItem" };
		for (int t = 1; t <= 18; t++)
		{
			eCollectableType type = (eCollectableType)t;
			int kind = (t - 1) / 6, i = (t - 1) % 6;
			Set(shown, kind == 0 ? showFields[t] : (kind == 1 ? "part" : "homework") + (i + 1), Make("Show" + type, shown.gameObject).transform);
			GameObject g = at(type.ToString(), level, new Vector3(-6.5f + 2.5f * i, 0, 3 + 3 * kind));
			AbstractCollectable ac = g.AddComponent<AbstractCollectable>();
			ac.collectableType = type;
			ac.collectableItemType = (eCollectableItemType)kind;
			Set(ac, "navDest", at("NavDest", g, g.transform.position + new Vector3(0, 0, -1)).transform);
			GameObject item = Make("Item", g);
			item.AddComponent<MeshRenderer>();
			Set(ac, "collectableItem", item.AddComponent<AbstractCollectableItem>());
			Set(ac, "collectableCollider", box("Collider", g, g.transform.position + new Vector3(0, 0.5f, 0), new Vector3(0.5f, 0.5f, 0.5f), collectLayer).gameObject.AddComponent<CollectableCollider>());
		}
		// The cameras and the stages the characters are placed in.
		CameraController cams = Make("[Cameras]", level).AddComponent<CameraController>();
		CharacterPositionController stages = Make("[CharacterPositions]", level).AddComponent<CharacterPositionController>();
		Action<string, Type> stage = (n, t) =>
		{
			int k = stages.transform.childCount;
			GameObject camGo = at("Cam" + n, cams.gameObject, new Vector3(k * 0.25f, 30, 0));
			camGo.transform.rotation = Quaternion.Euler(90, 0, 0);
			camGo.tag = "MainCamera";
			SchoolCamera cam = camGo.AddComponent<SchoolCamera>();
			Set(cam, "cameraItem", camGo.AddComponent<Camera>());
			AbstractCharacterPosition s = (AbstractCharacterPosition)Make(n, stages.gameObject).AddComponent(t);
			Set(s, "useCamera", cam);
			// The cast stands in a row; after a return the teacher waits at the far end of his patrol, out of sight of the others.
			for (int i = 0; i < schoolCast.Length; i++)
				Set(s, char.ToLower(schoolCast[i][0]) + schoolCast[i].Substring(1) + "Pos", at(schoolCast[i], s.gameObject, schoolCast[i] == "Abercrombie" && k > 0 ? new Vector3(9, 0, -10) : new Vector3(-4 + i + k, 0, -6 + k * 0.5f)).transform);
		};
		stage("Start", typeof(StartGamePosition));
		stage("PostPinball", typeof(PostPinballPosition));
		stage("PreAiNoCorridor", typeof(PreAiNoCorridor));
		stage("PostAiNoCorridor", typeof(PostAiNoCorridorPosition));
		stage("PreRapBattle", typeof(PreRapBattle));
		stage("PostRapBattle", typeof(PostRapBattle));
		stage("PreWhoopie", typeof(PreWhoopie));
		stage("PostWhoopie", typeof(PostWhoopie));

		Make("[MinigameLauncher]", level).AddComponent<MinigameLauchController>();

		// The corridor's room and lights; the music room comes from its own level.
		GameObject corridor = Make("[root_corridor]", level);
		GameRoom corridorRoom = corridor.AddComponent<GameRoom>();
		corridorRoom.roomName = RoomConfig.eRoomName.CORRIDOR;
		corridorRoom.roomLights = new[] { Make("CorridorLight", corridor).AddComponent<Light>() };
		Make("[Lighting]", level).AddComponent<LightingController>();
		Make("[MusicRoomLoader]", level).AddComponent<AdditiveLoadLevelExample>();

		// The cheat menu, opened by the gesture C.
		CheatMenuController cheats = Make("[CheatMenu]", level).AddComponent<CheatMenuController>();
		CheatWindow window = Make("CheatWindow", cheats.gameObject).AddComponent<CheatWindow>();
		Set(cheats, "cheatWindow", window);
		GameObject close = Make("Close", window.gameObject);
		Set(window, "closeBtn", close.AddComponent<tk2dUIItem>());
		for (int t = 1; t <= 18; t++)
		{
			GameObject cb = Make("Cheat" + (eCollectableType)t, window.gameObject);
			cb.AddComponent<tk2dUIItem>();
			CheckBoxCollectable check = cb.AddComponent<CheckBoxCollectable>();
			Set(check, "collectableType", (eCollectableType)t);
			GameObject tick = Make("Tick", cb);
			tick.AddComponent<MeshRenderer>();
			Set(check, "tick", tick.AddComponent<tk2dSprite>());
			Make("Title", cb).AddComponent<tk2dTextMesh>();
		}
		GameObject dev = Make("[Dev]", level);
		dev.AddComponent<PointCloudRecognizer>();
		dev.AddComponent<PointCloudGestureHandler>();
		dev.AddComponent<GlobalPause>();

		SchoolCutscenes(level);
		if (shown.cutsceneController == null) shown.cutsceneController = (CutsceneController)UnityEngine.Object.FindObjectOfType(typeof(CutsceneController));
	}

	static void Interstitial()
	{
		GameObject g = Make("Loading");
		g.AddComponent<tk2dTextMesh>();
		g.AddComponent<SchoolLoader>();
	}

	// The music room, which the school loads into itself and moves into place by its "[root]".
	static void MusicRoom()
	{
		GameObject root = Make("[root]");
		GameRoom room = root.AddComponent<GameRoom>();
		room.baseSceneName = "Music_room";
		room.roomName = RoomConfig.eRoomName.MUSIC;
		room.roomLights = new[] { Make("MusicLight", root).AddComponent<Light>() };
		Set(room, "skyArea", Make("MusicSky", root).transform);
		BoxCollider trigger = Make("MusicRoomTrigger", root).AddComponent<BoxCollider>();
		trigger.isTrigger = true;
		trigger.gameObject.AddComponent<MainRoomTrigger>();
		Set(room, "roomTrigger", trigger);
	}
}
