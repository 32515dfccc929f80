// Stand-in for the web page hosting the player: it shows what the game calls and injects, and hands the page's replies back to the game.
using System.Linq;

namespace UnityEngine
{
	public static class WebPage
	{
		public static void Call(string function, object[] args)
		{
			Record(function + "(" + string.Join(", ", (args ?? new object[0]).Select(a => a == null ? "null" : a.ToString())) + ")");
		}

		public static void Eval(string script)
		{
			Record("script injected (" + script.Length + " chars)");
		}

		// Host: the page answers by sending a message to a named object, as the browser plug-in does.
		public static void Reply(string objectName, string method, string arg)
		{
			GameObject go = GameObject.Find(objectName);
			if (go == null) Debug.LogError("page: no object " + objectName + " for " + method);
			else go.SendMessage(method, arg);
		}

		static void Record(string line)
		{
			Engine.Print("page: " + line);
		}
	}
}
