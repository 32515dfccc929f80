// Stand-in for the games-service client (LORVETIX GamesGrid): a signed-out user until the sign-in page is used, data and achievements kept in memory, every answer on a later frame.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace LORVETIX
{

	public class Achievement
	{
		public string title, description, unlockableId;
		public float progress;
		public bool unlocked;
	}

	public class Unlockable
	{
		public string description;
	}

	public static class GamesGrid
	{
		public static readonly UserDetailsModule userDetails = new UserDetailsModule();
		public static readonly AchievementsModule achievements = new AchievementsModule();
		public static readonly DataModuleClient dataModule = new DataModuleClient();
		public static readonly StatsModule iStats = new StatsModule();
		public static readonly ServiceInfo service = new ServiceInfo();

		// The service's side, which the host seeds and reads: user id -> data key -> record.
		public static readonly Dictionary<string, Dictionary<string, Dictionary<string, object>>> ServiceData = new Dictionary<string, Dictionary<string, Dictionary<string, object>>>();
		// The achievements the service knows (id, title, description); each user's progress is kept apart.
		public static readonly List<Achievement> Catalogue = new List<Achievement>();
		static readonly Dictionary<string, Dictionary<string, Achievement>> progress = new Dictionary<string, Dictionary<string, Achievement>>();
		static readonly List<LORVETIXCompleteHandler> listeners = new List<LORVETIXCompleteHandler>();
		static readonly List<KeyValuePair<int, Action>> queue = new List<KeyValuePair<int, Action>>();
		static GamesGridRunner runner;
		static string userId, displayName;
		public static bool SignInPageOpen { get; private set; }

		// Host: the user completes the sign-in page.
		public static void SignIn(string id, string name)
		{
			userId = id;
			displayName = name;
			SignInPageOpen = false;
			Engine.Print("GamesGrid: signed in as " + name + " (" + id + ")");
			TellListeners();
		}

		public static void SignOut()
		{
			userId = displayName = null;
			Engine.Print("GamesGrid: signed out");
			TellListeners();
		}

		public static void SetServiceData(string user, string key, Dictionary<string, string> data)
		{
			Records(user)[key] = data.ToDictionary(p => p.Key, p => (object)p.Value);
		}

		public static void AddAchievement(string unlockableId, string title, string description)
		{
			Catalogue.Add(new Achievement { unlockableId = unlockableId, title = title, description = description });
		}

		// The user's achievements as the service has them (copies).
		public static List<Achievement> AchievementsOf(string user)
		{
			return Catalogue.Select(c => Copy(Progress(user, c.unlockableId))).ToList();
		}

		public static void Reset()
		{
			userId = displayName = null;
			SignInPageOpen = false;
			ServiceData.Clear();
			Catalogue.Clear();
			progress.Clear();
			listeners.Clear();
			queue.Clear();
			runner = null;
		}

		static Dictionary<string, Dictionary<string, object>> Records(string user)
		{
			Dictionary<string, Dictionary<string, object>> r;
			if (!ServiceData.TryGetValue(user, out r)) ServiceData[user] = r = new Dictionary<string, Dictionary<string, object>>();
			return r;
		}

		static Achievement Progress(string user, string id)
		{
			Achievement c = Catalogue.FirstOrDefault(a => a.unlockableId == id);
			if (c == null) return null;
			Dictionary<string, Achievement> mine;
			if (!progress.TryGetValue(user, out mine)) progress[user] = mine = new Dictionary<string, Achievement>();
			Achievement a;
			if (!mine.TryGetValue(id, out a)) mine[id] = a = Copy(c);
			return a;
		}

		static Achievement Copy(Achievement a)
		{
			return new Achievement { unlockableId = a.unlockableId, title = a.title, description = a.description, progress = a.progress, unlocked = a.unlocked };
		}

		static void TellListeners()
		{
			foreach (LORVETIXCompleteHandler h in listeners.ToList()) Later(() => { if (Alive(h)) h(); });
		}

		// A listener whose script was destroyed hears no more.
		static bool Alive(Delegate d) { return !(d.Target is UnityEngine.Object) || (UnityEngine.Object)d.Target != null; }

		static void Later(Action a)
		{
			if (runner == null)
			{
				GameObject go = new GameObject("[GamesGrid]");
				go.hideFlags = HideFlags.HideAndDontSave;
				UnityEngine.Object.DontDestroyOnLoad(go);
				runner = go.AddComponent<GamesGridRunner>();
			}
			queue.Add(new KeyValuePair<int, Action>(Time.frameCount, a));
		}

		// Every request needs a signed-in user; the answer comes on a later frame.
		static void Answer(LORVETIXCompleteHandler fail, Func<bool> work)
		{
			Later(() =>
			{
				if (userId != null && work()) return;
				if (fail != null) fail();
			});
		}

		internal static void Run()
		{
			int now = Time.frameCount;
			List<KeyValuePair<int, Action>> due = queue.Where(q => q.Key < now).ToList();
			queue.RemoveAll(due.Contains);
			foreach (KeyValuePair<int, Action> q in due)
			{
				try { q.Value(); }
				catch (Exception e) { Debug.LogException(e); }
			}
		}

		public class UserDetailsModule
		{
			public bool IsUserSignedIn() { return userId != null; }
			public bool IsUserAuth() { return userId != null; }
			public string GetUserId() { return userId ?? ""; }
			public string GetDisplayName() { return displayName ?? ""; }

			public void RedirectToIdentitySignin()
			{
				SignInPageOpen = true;
				Engine.Print("GamesGrid: sign-in page opened");
			}

			// The listener hears each sign-in and sign-out, and at once (on a later frame) if the user is already signed in.
			public void InitSignInListener(LORVETIXCompleteHandler callback)
			{
				listeners.RemoveAll(h => !Alive(h));
				listeners.Add(callback);
				if (userId != null) Later(() => callback());
			}
		}

		public class AchievementsModule
		{
			public void GetAchievements(LORVETIXAchievementsHandler success, LORVETIXCompleteHandler fail, string filter)
			{
				Answer(fail, () => { success(AchievementsOf(userId)); return true; });
			}

			public void GetUnlockables(LORVETIXAchievementsHandler success, LORVETIXCompleteHandler fail)
			{
				Answer(fail, () => { success(Catalogue.Select(c => new Unlockable { description = c.description }).ToList()); return true; });
			}

			public void SetAchievement(LORVETIXCompleteHandler success, LORVETIXCompleteHandler fail, string achievementId, float progressValue, bool unlocked)
			{
				SetAchievements(success, fail, new[] { achievementId }, new[] { progressValue }, new[] { unlocked });
			}

			// All or nothing: an id the service does not know fails the request.
			public void SetAchievements(LORVETIXCompleteHandler success, LORVETIXCompleteHandler fail, string[] ids, float[] progressValues, bool[] unlocked)
			{
				ids = (string[])ids.Clone();
				progressValues = (float[])progressValues.Clone();
				unlocked = (bool[])unlocked.Clone();
				Answer(fail, () =>
				{
					if (ids.Any(id => Progress(userId, id) == null)) return false;
					for (int i = 0; i < ids.Length; i++)
					{
						Achievement a = Progress(userId, ids[i]);
						a.progress = progressValues[i];
						a.unlocked = unlocked[i];
					}
					if (success != null) success();
					return true;
				});
			}
		}

		public class DataModuleClient
		{
			// A key never set answers an empty record.
			public void GetData(LORVETIXDataCompleteHandler success, LORVETIXCompleteHandler fail, string permission, string key)
			{
				Answer(fail, () =>
				{
					Dictionary<string, object> r;
					success(Records(userId).TryGetValue(key, out r) ? new Dictionary<string, object>(r) : new Dictionary<string, object>());
					return true;
				});
			}

			// The record sent replaces the one kept under that key.
			public void SetData(LORVETIXCompleteHandler success, LORVETIXCompleteHandler fail, string permission, string key, Dictionary<string, object> data)
			{
				Dictionary<string, object> copy = new Dictionary<string, object>(data);
				Answer(fail, () =>
				{
					Records(userId)[key] = copy;
					if (success != null) success();
					return true;
				});
			}
		}

		public class StatsModule
		{
			public void ActionEvent(string actionName, string actionType, Dictionary<string, object> options)
			{
				string opts = options == null ? "" : string.Join(", ", options.Select(p => p.Key + "=" + p.Value));
				Engine.Print("GamesGrid: iStats " + actionName + " " + actionType + " {" + opts + "}");
			}
		}

		public class ServiceInfo
		{
			public string name = "GamesGrid";
		}
	}

	internal sealed class GamesGridRunner : MonoBehaviour
	{
		void Update() { GamesGrid.Run(); }
	}
}
