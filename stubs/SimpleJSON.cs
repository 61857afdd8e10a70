// Stand-in for SimpleJSON: the node API the level loader reads, with the parsing handed on to LitJson.
using System.Collections;
using System.Collections.Generic;
using LitJson;

namespace SimpleJSON
{
	public static class JSON
	{
		public static JSONNode Parse(string text)
		{
			return new JSONNode(JsonMapper.ToObject(text));
		}
	}

	/// <summary>A missing key gives an empty node, which reads as 0, false and no children.</summary>
	public class JSONNode
	{
		readonly JsonData data;

		internal JSONNode(JsonData data) { this.data = data; }

		public JSONNode this[string key]
		{
			get { return new JSONNode(data != null && data.IsObject && ((IDictionary)data).Contains(key) ? data[key] : null); }
		}

		public int AsInt { get { return data != null && data.IsInt ? (int)data : 0; } }

		public bool AsBool { get { return data != null && data.IsBoolean && (bool)data; } }

		public IEnumerable<JSONNode> Childs
		{
			get
			{
				if (data == null || !data.IsArray) yield break;
				for (int i = 0; i < data.Count; i++)
					yield return new JSONNode(data[i]);
			}
		}
	}
}
