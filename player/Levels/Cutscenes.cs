// The school's cutscenes and their debug menu, the camera trigger zones, the assembly hall, the teacher (senses, waypoints, FSM) and detention.
using System;
using System.Collections.Generic;
using School;
using UnityEngine;

public static partial class Levels
{
	// Called by School() with the school level's root objects.
	static void SchoolCutscenes(GameObject level)
	{
		Func<string, GameObject, Vector3, GameObject> at = (n, p, v) => { GameObject g = Make(n, p); g.transform.position = v; return g; };
		Func<string, NavAgentController> agent = n => level.transform.Find("Characters/" + n).GetComponent<NavAgentController>();
		GameObject cams = level.transform.Find("[Cameras]").gameObject;
		Func<string, Vector3, SchoolCamera> cam = (n, v) =>
		{
			GameObject g = at(n, cams, v + new Vector3(0, 30, 0));
			g.transform.rotation = Quaternion.Euler(90, 0, 0);
			g.tag = "MainCamera";
			SchoolCamera c = g.AddComponent<SchoolCamera>();
			Set(c, "cameraItem", g.AddComponent<Camera>());
			return c;
		};
		Func<string, GameObject, Vector3, Vector3, BoxCollider> zone = (n, p, v, size) =>
		{
			BoxCollider c = at(n, p, v).AddComponent<BoxCollider>();
			c.size = size;
			c.isTrigger = true;
			return c;
		};
		Func<string, AudioClip> clip = n => new AudioClip { name = n };

		// The cutscenes, children of "[_Cutscenes]" where the debug menu and detention look for them.
		CutsceneController cuts = Make("[_Cutscenes]", level).AddComponent<CutsceneController>();
		Make("Props", cuts.gameObject);
		Func<string, eCutsceneInteraction, float, CutsceneSequence> scene = (n, how, length) =>
		{
			CutsceneSequence s = Make(n, cuts.gameObject).AddComponent<CutsceneSequence>();
			s.interaction = how;
			s.length = length;
			return s;
		};
		cuts.startCutscene = scene("StartCutscene", eCutsceneInteraction.FrozenCharacter, 3);
		cuts.startCutscene.AllowCollectables = true;
		cuts.assemblyCutscene = scene("AssemblyCutscene", eCutsceneInteraction.CUSTOM, 3);
		CollectableController shown = level.GetComponentInChildren<CollectableController>();
		shown.cutsceneController = cuts;
		shown.cutsceneAfterFinalPrank = scene("FinalPrankCutscene", eCutsceneInteraction.CUSTOM, 2);
		Set(cuts, "cutscenes", cuts.GetComponentsInChildren<CutsceneSequence>(true));
		Make("Skip", level).AddComponent<tk2dUIItem>().gameObject.AddComponent<SkipBtn>();

		// The debug menu: one button per cutscene, made from the first child; shown from the start, closed by a choice.
		GameObject panel = at("[CutsceneDebug]", level, new Vector3(0, 100, 0));
		GameObject menu = Make("Menu", panel);
		menu.AddComponent<tk2dUILayoutContainerSizer>();
		GameObject button = Make("Button", menu);
		button.AddComponent<tk2dUIItem>();
		button.AddComponent<tk2dUILayout>();
		button.AddComponent<BoxCollider>();
		Make("Label", button).AddComponent<tk2dTextMesh>();
		menu.AddComponent<CutsceneDebugMenu>().debugPanel = panel;

		// The assembly hall: a room on the nav mesh's "Room" layer, entered through its trigger.
		Bounds hall = new Bounds(new Vector3(6, 0, -17), new Vector3(8, 2, 4));
		NavMesh.areas.Add(new KeyValuePair<Bounds, int>(hall, NavMesh.GetNavMeshLayerFromName("Room")));
		GameObject assembly = Make("[root_assembly]", level);
		GameRoom room = assembly.AddComponent<GameRoom>();
		room.roomName = RoomConfig.eRoomName.ASSEMBLY;
		room.roomLights = new[] { UIOff(Make("AssemblyLight", assembly)).AddComponent<Light>() };
		BoxCollider entry = zone("AssemblyTrigger", assembly, hall.center, hall.size);
		entry.gameObject.AddComponent<MainRoomTrigger>();
		Set(room, "roomTrigger", entry);

		// Camera trigger zones, each with the camera it switches to and its debug geometry.
		Action<string, Vector3, SchoolCamera> trigger = (n, v, linked) =>
		{
			BoxCollider c = zone(n, level, v, new Vector3(4, 2, 4));
			c.gameObject.layer = LayerMask.NameToLayer("CameraTriggers");
			c.gameObject.AddComponent<MeshRenderer>();
			c.gameObject.AddComponent<DisableCameraTriggerGeometry>();
			Set(c.gameObject.AddComponent<CameraTriggerItem>(), "linkedCamera", linked);
		};
		trigger("CamTriggerHall", new Vector3(6, 0, -10), cam("CamHall", new Vector3(6, 0, -10)));
		trigger("CamTriggerStart", new Vector3(-4, 0, -8), cams.transform.Find("CamStart").GetComponent<SchoolCamera>());

		// The teacher's patrol.
		GameObject waypoints = Make("[Waypoints]", level);
		waypoints.AddComponent<WaypointController>();
		foreach (Vector3 v in new[] { new Vector3(3, 0, -10), new Vector3(9, 0, -10) })
			at("Waypoint" + waypoints.transform.childCount, waypoints, v).AddComponent<Waypoint>().gameObject.layer = LayerMask.NameToLayer("Waypoints");

		// The teacher: his face and animator, his view cone, and the FSM that drives the mediator.
		NavAgentController teacher = agent("Abercrombie");
		GameObject t = teacher.gameObject;
		teacher.runSpeed = 1.5f;
		t.AddComponent<AudioSource>();
		Set(t.AddComponent<BasicMecanimControl>(), "animator", t.AddComponent<Animator>());
		FacialExpressionsTextured face = t.AddComponent<FacialExpressionsTextured>();
		face.tilesX = face.tilesY = 1;
		face.faceMaterial = new Material();
		face.profiles = Array.ConvertAll(new[] { "Silent", "Angry" }, n => new FacialExpressionsTextured.Profile { name = n, frames = new[] { 0 }, frameRate = 1 });
		Set(t.AddComponent<AISenses>(), "viewCones", new[] { new Viewcone { angle = 90, distance = 6, alertProbability = 1 } });
		PlaymakerAIMediator ai = t.AddComponent<PlaymakerAIMediator>();
		Set(ai, "mitchellController", agent("Mitchell"));
		ai.inOfficeWaypoints = new List<Waypoint>();
		ai.announceSounds = new[] { clip("Announce") };
		ai.evadeSounds = new[] { clip("Evade") };
		AbercrombieController ab = t.AddComponent<AbercrombieController>();
		Set(ab, "agentController", teacher);
		Set(ab, "mitchellController", agent("Mitchell"));
		PlayMakerFSM fsm = t.AddComponent<PlayMakerFSM>();
		fsm.FsmName = "Abercrombie";
		fsm.AddState("Init");
		fsm.AddState("Patrol", ai.StartPatrol, ai.UpdatePatrol);
		fsm.AddState("Idle", ai.StartIdle, ai.UpdatePatrol);
		fsm.AddState("Announce", ai.StartAnnounce);
		fsm.AddState("Pursue", ai.StartPursue, ai.UpdatePursuit);
		fsm.AddState("Search", ai.StartSearch, ai.UpdateSearch);
		fsm.AddState("Caught", ai.StartCaught);
		fsm.AddState("ExitOffice", ai.StartExitOffice);
		foreach (string[] e in new[]
		{
			new[] { "Init", "OnInitialisationComplete", "Patrol" },
			new[] { "Patrol", "OnWaypointReached", "Idle" }, new[] { "Patrol", "OnPlayerDetected", "Announce" },
			new[] { "Idle", "OnIdleDurationEnd", "Patrol" }, new[] { "Idle", "OnPlayerDetected", "Announce" },
			new[] { "Announce", "OnAnnounceComplete", "Pursue" },
			new[] { "Pursue", "OnPlayerLost", "Search" }, new[] { "Pursue", "OnPlayerEnterRoom", "Idle" },
			new[] { "Search", "OnPlayerDetected", "Pursue" }, new[] { "Search", "OnPlayerEnterRoom", "Idle" }, new[] { "Search", "OnSearchTimeOut", "Patrol" },
			new[] { "Caught", "OnCaughtCutsceneComplete", "ExitOffice" },
			new[] { "ExitOffice", "OnExitOfficeComplete", "Patrol" },
		})
			fsm.AddTransition(e[0], e[1], e[2]);
		fsm.AddGlobalTransition("OnPlayerCaught", "Caught");

		// Detention: the spots the characters are sent to and its camera.
		DetentionController det = Make("[Detention]", level).AddComponent<DetentionController>();
		det.gameObject.AddComponent<AudioSource>();
		Set(det, "mitchellController", agent("Mitchell"));
		Set(det, "beckyController", agent("Becky"));
		Set(det, "templetonController", agent("Templeton"));
		Set(det, "abercrombieController", ab);
		Set(det, "detentionSounds", new[] { clip("Detention") });
		det.abercrombieTF = at("AbercrombieSpot", det.gameObject, new Vector3(-14, 0, 17)).transform;
		det.mitchellTF = at("MitchellSpot", det.gameObject, new Vector3(-15, 0, 13)).transform;
		det.beckyTF = at("BeckySpot", det.gameObject, new Vector3(-14, 0, 13)).transform;
		det.templetonTF = at("TempletonSpot", det.gameObject, new Vector3(-13, 0, 13)).transform;
		det.detentionCamera = cam("CamDetention", new Vector3(-14, 0, 14));
		det.navigationController = level.GetComponentInChildren<NavigationController>();
	}
}
