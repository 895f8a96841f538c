// Stand-in for the SimpleJSON library: JSON.Parse, JSONNode, JSONClass and JSONArray with the
// members the scripts call. Parsing hands on to System.Text.Json. Values are kept as text, so
// ToString writes them quoted. A read past the end or of a missing key gives a node that creates
// itself in its parent when assigned, so that node["a"]["b"][i] = v builds the tree.
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.Json;

namespace SimpleJSON
{
	public static class JSON
	{
		public static JSONNode Parse(string text)
		{
			using (JsonDocument doc = JsonDocument.Parse(text))
				return From(doc.RootElement);
		}

		private static JSONNode From(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object:
					JSONClass obj = new JSONClass();
					foreach (JsonProperty p in e.EnumerateObject())
						obj[p.Name] = From(p.Value);
					return obj;
				case JsonValueKind.Array:
					JSONArray array = new JSONArray();
					foreach (JsonElement item in e.EnumerateArray())
						array.Add(From(item));
					return array;
				case JsonValueKind.String:
					return new JSONValue(e.GetString());
				default:
					return new JSONValue(e.GetRawText());
			}
		}
	}

	public class JSONNode
	{
		public virtual JSONNode this[string key]
		{
			get { return new JSONMissingNode(this, key); }
			set { }
		}

		public virtual JSONNode this[int index]
		{
			get { return new JSONMissingNode(this, null); }
			set { }
		}

		public virtual int Count
		{
			get { return 0; }
		}

		public virtual string Value
		{
			get { return string.Empty; }
			set { }
		}

		public virtual void Add(JSONNode item)
		{
		}

		public int AsInt
		{
			get { return int.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int v) ? v : 0; }
			set { Value = value.ToString(CultureInfo.InvariantCulture); }
		}

		public static implicit operator JSONNode(string s)
		{
			return new JSONValue(s);
		}

		/// <summary>A missing value reads as null.</summary>
		public static implicit operator string(JSONNode node)
		{
			return node == null || node is JSONMissingNode ? null : node.Value;
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			Write(sb);
			return sb.ToString();
		}

		internal virtual void Write(StringBuilder sb)
		{
			sb.Append(JsonSerializer.Serialize(Value));
		}
	}

	public class JSONValue : JSONNode
	{
		private string value;

		public JSONValue(string value)
		{
			this.value = value;
		}

		public override string Value
		{
			get { return value; }
			set { this.value = value; }
		}
	}

	public class JSONClass : JSONNode
	{
		private readonly List<KeyValuePair<string, JSONNode>> items = new List<KeyValuePair<string, JSONNode>>();

		public override JSONNode this[string key]
		{
			get
			{
				foreach (KeyValuePair<string, JSONNode> item in items)
					if (item.Key == key)
						return item.Value;
				return new JSONMissingNode(this, key);
			}
			set
			{
				int i = items.FindIndex(item => item.Key == key);
				if (i >= 0)
					items[i] = new KeyValuePair<string, JSONNode>(key, value);
				else
					items.Add(new KeyValuePair<string, JSONNode>(key, value));
			}
		}

		public override int Count
		{
			get { return items.Count; }
		}

		internal override void Write(StringBuilder sb)
		{
			sb.Append('{');
			for (int i = 0; i < items.Count; i++)
			{
				if (i > 0)
					sb.Append(',');
				sb.Append(JsonSerializer.Serialize(items[i].Key)).Append(':');
				items[i].Value.Write(sb);
			}
			sb.Append('}');
		}
	}

	public class JSONArray : JSONNode
	{
		private readonly List<JSONNode> items = new List<JSONNode>();

		/// <summary>Past the end, a read gives a node that is appended when assigned, and so does a write.</summary>
		public override JSONNode this[int index]
		{
			get { return index >= 0 && index < items.Count ? items[index] : new JSONMissingNode(this, null); }
			set
			{
				if (index >= 0 && index < items.Count)
					items[index] = value;
				else
					items.Add(value);
			}
		}

		public override int Count
		{
			get { return items.Count; }
		}

		public override void Add(JSONNode item)
		{
			items.Add(item);
		}

		internal override void Write(StringBuilder sb)
		{
			sb.Append('[');
			for (int i = 0; i < items.Count; i++)
			{
				if (i > 0)
					sb.Append(',');
				items[i].Write(sb);
			}
			sb.Append(']');
		}
	}

	/// <summary>A missing node: assigning to it, or through it, adds it to its parent.</summary>
	internal class JSONMissingNode : JSONNode
	{
		private readonly JSONNode parent;
		private readonly string key;

		internal JSONMissingNode(JSONNode parent, string key)
		{
			this.parent = parent;
			this.key = key;
		}

		private T Become<T>(T node) where T : JSONNode
		{
			if (key != null)
				parent[key] = node;
			else
				parent.Add(node);
			return node;
		}

		public override JSONNode this[string key]
		{
			get { return new JSONMissingNode(this, key); }
			set { Become(new JSONClass())[key] = value; }
		}

		public override JSONNode this[int index]
		{
			get { return new JSONMissingNode(this, null); }
			set { Become(new JSONArray()).Add(value); }
		}

		public override string Value
		{
			get { return string.Empty; }
			set { Become(new JSONValue(value)); }
		}

		public override void Add(JSONNode item)
		{
			Become(new JSONArray()).Add(item);
		}
	}
}
