// Stand-in for the SimpleJSON library: the members the game calls, parsing handed on to System.Text.Json.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;

namespace SimpleJSON
{
	public static class JSON
	{
		public static JSONNode Parse(string text)
		{
			using (JsonDocument document = JsonDocument.Parse(text))
			{
				return JSONNode.From(document.RootElement.Clone());
			}
		}
	}

	public class JSONNode
	{
		// A missing key holds default(JsonElement), whose ValueKind is Undefined.
		protected readonly JsonElement element;

		internal JSONNode(JsonElement element)
		{
			this.element = element;
		}

		internal static JSONNode From(JsonElement element)
		{
			if (element.ValueKind == JsonValueKind.Array)
			{
				return new JSONArray(element);
			}
			return new JSONNode(element);
		}

		public JSONNode this[string key]
		{
			get
			{
				JsonElement child;
				if (element.ValueKind == JsonValueKind.Object && element.TryGetProperty(key, out child))
				{
					return From(child);
				}
				// A missing key gives a node that is not null and reads as an empty string here;
				// in SimpleJSON it gives a node that equals null and turns into a null string.
				return new JSONNode(default(JsonElement));
			}
		}

		public string Value
		{
			get
			{
				switch (element.ValueKind)
				{
					case JsonValueKind.String: return element.GetString();
					case JsonValueKind.Number: return element.GetRawText();
					case JsonValueKind.True: return "true";
					case JsonValueKind.False: return "false";
					default: return "";
				}
			}
		}

		public int AsInt
		{
			get
			{
				int result;
				return int.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : 0;
			}
		}

		public JSONArray AsArray
		{
			get { return this as JSONArray; }
		}

		public static implicit operator string(JSONNode node)
		{
			return (object)node == null ? null : node.Value;
		}
	}

	public class JSONArray : JSONNode, IEnumerable<JSONNode>
	{
		internal JSONArray(JsonElement element) : base(element)
		{
		}

		public int Count
		{
			get { return element.GetArrayLength(); }
		}

		public IEnumerator<JSONNode> GetEnumerator()
		{
			foreach (JsonElement item in element.EnumerateArray())
			{
				yield return From(item);
			}
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
