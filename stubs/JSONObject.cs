// Stand-in for JSONObject and JSONTemplates: a JSON tree parsed with System.Text.Json.
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

public class JSONObject
{
	public enum Type { NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL }

	public Type type = Type.NULL;
	// Values of an array, or of an object in the order of keys.
	public List<JSONObject> list = new List<JSONObject>();
	public List<string> keys = new List<string>();
	public string str;
	public float n;
	public bool b;

	public JSONObject()
	{
	}

	// maxDepth and storeExcessLevels are not needed: the whole tree is always kept.
	public JSONObject(string str, int maxDepth = -2, bool storeExcessLevels = false, bool strict = false)
	{
		JsonDocumentOptions o = new JsonDocumentOptions { AllowTrailingCommas = !strict, CommentHandling = strict ? JsonCommentHandling.Disallow : JsonCommentHandling.Skip, MaxDepth = 1024 };
		try
		{
			using (JsonDocument d = JsonDocument.Parse(str ?? "", o))
			{
				Read(d.RootElement);
			}
		}
		catch (JsonException e)
		{
			Debug.LogWarning("JSONObject: improper JSON formatting: " + e.Message);
		}
	}

	private void Read(JsonElement e)
	{
		switch (e.ValueKind)
		{
			case JsonValueKind.Object:
				type = Type.OBJECT;
				foreach (JsonProperty p in e.EnumerateObject())
				{
					JSONObject c = new JSONObject();
					c.Read(p.Value);
					keys.Add(p.Name);
					list.Add(c);
				}
				break;
			case JsonValueKind.Array:
				type = Type.ARRAY;
				foreach (JsonElement v in e.EnumerateArray())
				{
					JSONObject c = new JSONObject();
					c.Read(v);
					list.Add(c);
				}
				break;
			case JsonValueKind.String:
				type = Type.STRING;
				str = e.GetString();
				break;
			case JsonValueKind.Number:
				type = Type.NUMBER;
				n = (float)e.GetDouble();
				break;
			case JsonValueKind.True:
			case JsonValueKind.False:
				type = Type.BOOL;
				b = e.ValueKind == JsonValueKind.True;
				break;
		}
	}

	public JSONObject GetField(string name)
	{
		int i = keys.IndexOf(name);
		return i < 0 ? null : list[i];
	}
}

public static class JSONTemplates
{
	private static float F(JSONObject obj, string name)
	{
		JSONObject f = obj == null ? null : obj.GetField(name);
		return f == null ? 0f : f.n;
	}

	public static Vector3 ToVector3(JSONObject obj)
	{
		return new Vector3(F(obj, "x"), F(obj, "y"), F(obj, "z"));
	}

	public static Quaternion ToQuaternion(JSONObject obj)
	{
		return new Quaternion(F(obj, "x"), F(obj, "y"), F(obj, "z"), F(obj, "w"));
	}
}
