// Stand-in for MiniJSON (MiniJSON.Json): JSON to and from Dictionary<string, object>, List<object>, string, long, double, bool and null, via System.Text.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace MiniJSON
{
	public static class Json
	{
		// Returns null for null or malformed input.
		public static object Deserialize(string json)
		{
			if (json == null)
			{
				return null;
			}
			try
			{
				// JsonDocument rejects nesting deeper than 64 by default, so such input gives null
				// here; MiniJSON has no such limit.
				using (JsonDocument d = JsonDocument.Parse(json))
				{
					return Read(d.RootElement);
				}
			}
			catch (JsonException)
			{
				return null;
			}
		}

		private static object Read(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object:
					Dictionary<string, object> d = new Dictionary<string, object>();
					foreach (JsonProperty p in e.EnumerateObject())
					{
						d[p.Name] = Read(p.Value);
					}
					return d;
				case JsonValueKind.Array:
					List<object> l = new List<object>();
					foreach (JsonElement v in e.EnumerateArray())
					{
						l.Add(Read(v));
					}
					return l;
				case JsonValueKind.String:
					return e.GetString();
				case JsonValueKind.Number:
					long n;
					return e.TryGetInt64(out n) ? n : (object)e.GetDouble();
				case JsonValueKind.True:
					return true;
				case JsonValueKind.False:
					return false;
				default:
					return null;
			}
		}

		public static string Serialize(object obj)
		{
			MemoryStream ms = new MemoryStream();
			using (Utf8JsonWriter w = new Utf8JsonWriter(ms, new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
			{
				Write(w, obj);
			}
			return Encoding.UTF8.GetString(ms.ToArray());
		}

		// Values of other types are written as the string of their ToString().
		private static void Write(Utf8JsonWriter w, object v)
		{
			if (v == null)
			{
				w.WriteNullValue();
			}
			else if (v is string || v is char)
			{
				w.WriteStringValue(v.ToString());
			}
			else if (v is bool)
			{
				w.WriteBooleanValue((bool)v);
			}
			else if (v is IDictionary)
			{
				w.WriteStartObject();
				foreach (DictionaryEntry e in (IDictionary)v)
				{
					w.WritePropertyName(e.Key.ToString());
					Write(w, e.Value);
				}
				w.WriteEndObject();
			}
			else if (v is IEnumerable)
			{
				w.WriteStartArray();
				foreach (object o in (IEnumerable)v)
				{
					Write(w, o);
				}
				w.WriteEndArray();
			}
			else if (v is float)
			{
				w.WriteNumberValue((float)v);
			}
			else if (v is double || v is decimal)
			{
				w.WriteNumberValue(Convert.ToDouble(v));
			}
			else if (v is ulong)
			{
				w.WriteNumberValue((ulong)v);
			}
			else if (v is sbyte || v is byte || v is short || v is ushort || v is int || v is uint || v is long)
			{
				w.WriteNumberValue(Convert.ToInt64(v));
			}
			else
			{
				w.WriteStringValue(v.ToString());
			}
		}
	}
}
