/*
 * Bridges a Unity web player and its host page's JavaScript. Init injects a bundled script into
 * the page head, and MakeJSCall sends a named call with JSON parameters and a generated key to
 * lorvetixUnityCall. The page answers through JSCallback or JSCallbackError, quoting that key.
 * Handlers are kept per key in a static dictionary that all instances share, and each runs at most
 * once.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace LORVETIX
{
	public class JSInterface : MonoBehaviour
	{
		public static string ERROR = "error";
		
		/**
		 *  Setup, and inject
		 */
		private static int callNumber = 0;
		/// <summary>
		/// Holds only calls made with a handler; each entry is removed once its reply or error
		/// arrives.
		/// </summary>
		private static Dictionary<string, GAPIJSCompleteHandler> completeHandlers = new Dictionary<string, GAPIJSCompleteHandler>();
		
		public void Init()
		{
			InjectJS("JSInterface");
		}
		
		public void InjectJS(string filename)
		{
			string content = Resources.Load(filename).ToString();
			// The script goes inside a double-quoted JS string literal, so backslashes are escaped
			// first, then raw line endings and double quotes, which would end it early.
			content = content.Replace("\\", "\\\\");
			content = content.Replace("\r", "\\r");
			content = content.Replace("\n", "\\n");
			content = content.Replace("\"", "\\\"");
			
			string insertJS = "var js = document.createElement('script');";
			insertJS += "js.type = 'text/javascript';";
			insertJS += "js.text = \"" + content + "\";";
			insertJS += "document.getElementsByTagName('head')[0].appendChild(js);";
			
			Application.ExternalEval(insertJS);
		}

		public void JSLog(string message)
		{
			Application.ExternalCall("lorvetixLog", message);
		}
		
		public void MakeJSCall(string call)
		{
			MakeJSCall(call, null, null);
		}
		
		public void MakeJSCall(string call, Dictionary<string, object> parameters)
		{
			MakeJSCall(call, parameters, null);
		}
		
		public void MakeJSCall(string call, GAPIJSCompleteHandler completeHandler)
		{
			MakeJSCall(call, null, completeHandler);
		}
		
		public void MakeJSCall(string call, Dictionary<string, object> parameters, GAPIJSCompleteHandler completeHandler)
		{
			// A key is generated even without a handler, so every call carries one for the page to
			// echo.
			string key = GetKey();
			
			// Without parameters, null is sent rather than an empty JSON object.
			string paramsJSON = (parameters == null) ? null : MiniJSON.Json.Serialize(parameters);
			
			if(completeHandler != null)
			{
				completeHandlers[key] = completeHandler;
			}
			
			Application.ExternalCall("lorvetixUnityCall", call, paramsJSON, key);
		}
		
	
		public void JSCallback(string jsonData)
		{
			JSLog("Callback with json data: "+jsonData);
			
			Dictionary<string, object> data = MiniJSON.Json.Deserialize(jsonData) as Dictionary<string, object>;
			// The reply must contain "key"; for "JSCall3" the handler runs and is removed, so
			// repeated replies are ignored.
			string key = data["key"].ToString();
			if(completeHandlers.ContainsKey(key))
			{
				completeHandlers[key](data);
				completeHandlers.Remove(key);
			}
		}
		
		public void JSCallbackError(string key)
		{
			JSLog("Callback error for call with key: "+key);
			// The handler is dropped without being invoked, so the caller gets no notice of the
			// failure.
			if(completeHandlers.ContainsKey(key))
			{
				completeHandlers.Remove(key);
			}
		}
		
		
		private string GetKey()
		{
			// The counter is shared by all instances, so the first key is "JSCall1".
			callNumber++;
			return "JSCall"+callNumber;
		}
	}
}
