// Stand-in for the SimpleJSON node API, which the game uses under namespace LitJson: parses JSON text into nodes and writes nodes as JSON.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace LitJson
{
	public static class JSON
	{
		// Null for empty text or text that is no object or array, as SimpleJSON; broken JSON throws.
		public static JSONNode Parse(string text)
		{
			if (text == null) return null;
			int i = 0;
			Skip(text, ref i);
			if (i >= text.Length || (text[i] != '{' && text[i] != '[')) return null;
			JSONNode node = Read(text, ref i);
			Skip(text, ref i);
			if (i < text.Length) throw Bad(text, i);
			return node;
		}

		static Exception Bad(string s, int i) { return new FormatException("JSON Parse: unexpected " + (i < s.Length ? "'" + s[i] + "'" : "end") + " at " + i); }

		static void Skip(string s, ref int i) { while (i < s.Length && char.IsWhiteSpace(s[i])) i++; }

		static JSONNode Read(string s, ref int i)
		{
			Skip(s, ref i);
			if (i >= s.Length) throw Bad(s, i);
			char c = s[i];
			if (c == '{')
			{
				var obj = new JSONClass();
				i++; Skip(s, ref i);
				if (i < s.Length && s[i] == '}') { i++; return obj; }
				while (true)
				{
					Skip(s, ref i);
					if (i >= s.Length || s[i] != '"') throw Bad(s, i);
					string key = ReadString(s, ref i);
					Skip(s, ref i);
					if (i >= s.Length || s[i] != ':') throw Bad(s, i);
					i++;
					obj.Add(key, Read(s, ref i));
					Skip(s, ref i);
					if (i < s.Length && s[i] == ',') { i++; continue; }
					if (i < s.Length && s[i] == '}') { i++; return obj; }
					throw Bad(s, i);
				}
			}
			if (c == '[')
			{
				var arr = new JSONArray();
				i++; Skip(s, ref i);
				if (i < s.Length && s[i] == ']') { i++; return arr; }
				while (true)
				{
					arr.Add(Read(s, ref i));
					Skip(s, ref i);
					if (i < s.Length && s[i] == ',') { i++; continue; }
					if (i < s.Length && s[i] == ']') { i++; return arr; }
					throw Bad(s, i);
				}
			}
			if (c == '"') return new JSONData(ReadString(s, ref i));
			int start = i;
			while (i < s.Length && s[i] != ',' && s[i] != '}' && s[i] != ']' && !char.IsWhiteSpace(s[i])) i++;
			if (i == start) throw Bad(s, i);
			return new JSONData(s.Substring(start, i - start), false);
		}

		static string ReadString(string s, ref int i)
		{
			var sb = new StringBuilder();
			for (i++; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '"') { i++; return sb.ToString(); }
				if (c != '\\') { sb.Append(c); continue; }
				if (++i >= s.Length) break;
				switch (s[i])
				{
					case 'n': sb.Append('\n'); break;
					case 'r': sb.Append('\r'); break;
					case 't': sb.Append('\t'); break;
					case 'b': sb.Append('\b'); break;
					case 'f': sb.Append('\f'); break;
					case 'u':
						if (i + 4 >= s.Length) throw Bad(s, i);
						sb.Append((char)int.Parse(s.Substring(i + 1, 4), NumberStyles.HexNumber));
						i += 4;
						break;
					default: sb.Append(s[i]); break;
				}
			}
			throw Bad(s, i);
		}
	}

	public abstract class JSONNode
	{
		// What a missing key or index gives: equal to null, empty value, 0.
		internal static readonly JSONNode Missing = new JSONMissing();

		public virtual JSONNode this[string key] { get { return Missing; } }
		public virtual JSONNode this[int index] { get { return Missing; } }
		public virtual int Count { get { return 0; } }
		public virtual string Value { get { return ""; } }
		public virtual void Add(string key, JSONNode item) { }
		public void Add(JSONNode item) { Add("", item); }

		public int AsInt
		{
			get
			{
				// Text such as "3.7" gives 3 here; SimpleJSON's AsInt gives 0 for anything
				// int.TryParse rejects.
				int v;
				double d;
				if (int.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out v)) return v;
				return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? (int)d : 0;
			}
		}

		public bool AsBool
		{
			get { bool v; return bool.TryParse(Value, out v) ? v : !string.IsNullOrEmpty(Value); }
		}

		public JSONArray AsArray { get { return this as JSONArray; } }
		public JSONClass AsObject { get { return this as JSONClass; } }

		public static implicit operator JSONNode(string s) { return new JSONData(s); }
		public static implicit operator string(JSONNode d) { return d == null ? null : d.Value; }
		public static bool operator ==(JSONNode a, object b) { return (b == null && a is JSONMissing) || ReferenceEquals(a, b); }
		public static bool operator !=(JSONNode a, object b) { return !(a == b); }
		public override bool Equals(object obj) { return ReferenceEquals(this, obj); }
		public override int GetHashCode() { return base.GetHashCode(); }

		// Objects and arrays as JSON; a value as its raw text.
		public override string ToString() { var sb = new StringBuilder(); Write(sb); return sb.ToString(); }
		internal abstract void Write(StringBuilder sb);

		internal static void Quote(StringBuilder sb, string s)
		{
			sb.Append('"');
			foreach (char c in s)
			{
				switch (c)
				{
					case '"': sb.Append("\\\""); break;
					case '\\': sb.Append("\\\\"); break;
					case '\n': sb.Append("\\n"); break;
					case '\r': sb.Append("\\r"); break;
					case '\t': sb.Append("\\t"); break;
					default:
						if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("x4"));
						else sb.Append(c);
						break;
				}
			}
			sb.Append('"');
		}
	}

	class JSONMissing : JSONNode
	{
		internal override void Write(StringBuilder sb) { }
	}

	public class JSONClass : JSONNode
	{
		readonly Dictionary<string, JSONNode> map = new Dictionary<string, JSONNode>();
		readonly List<string> keys = new List<string>();

		public override JSONNode this[string key]
		{
			get { JSONNode n; return map.TryGetValue(key, out n) ? n : Missing; }
		}

		public override JSONNode this[int index]
		{
			get { return index >= 0 && index < keys.Count ? map[keys[index]] : Missing; }
		}

		public override int Count { get { return keys.Count; } }
		public override void Add(string key, JSONNode item)
		{
			// An empty key, as from Add(item), replaces the single entry under it here; SimpleJSON
			// stores each such item under a new unique key.
			if (!map.ContainsKey(key)) keys.Add(key);
			map[key] = item;
		}
		public string key(int index) { return keys[index]; }
		public bool hasKey(string key) { return map.ContainsKey(key); }

		internal override void Write(StringBuilder sb)
		{
			sb.Append('{');
			for (int i = 0; i < keys.Count; i++)
			{
				if (i > 0) sb.Append(',');
				Quote(sb, keys[i]);
				sb.Append(':');
				WriteChild(sb, map[keys[i]]);
			}
			sb.Append('}');
		}

		internal static void WriteChild(StringBuilder sb, JSONNode n)
		{
			if (n is JSONData d && d.quoted) Quote(sb, d.Value);
			else if (n == null) sb.Append("null");
			else n.Write(sb);
		}
	}

	public class JSONArray : JSONNode
	{
		readonly List<JSONNode> list = new List<JSONNode>();

		public override JSONNode this[int index]
		{
			get { return index >= 0 && index < list.Count ? list[index] : Missing; }
		}

		public override int Count { get { return list.Count; } }
		public override void Add(string key, JSONNode item) { list.Add(item); }

		internal override void Write(StringBuilder sb)
		{
			sb.Append('[');
			for (int i = 0; i < list.Count; i++)
			{
				if (i > 0) sb.Append(',');
				JSONClass.WriteChild(sb, list[i]);
			}
			sb.Append(']');
		}
	}

	// A value: text written quoted inside objects and arrays, numbers and true/false written bare.
	public class JSONData : JSONNode
	{
		string data;
		internal bool quoted;

		public JSONData(string s) : this(s, true) { }
		internal JSONData(string s, bool isText) { data = s; quoted = isText; }
		public JSONData(int v) : this(v.ToString(CultureInfo.InvariantCulture), false) { }

		public override string Value { get { return data; } }
		/// <summary>
		/// Written bare here, even text at the top level; the SimpleJSON node API writes each value
		/// quoted and escaped, numbers too.
		/// </summary>
		internal override void Write(StringBuilder sb) { sb.Append(data); }
	}

	public class JSONString : JSONData
	{
		public JSONString(string s) : base(s) { }
	}
}
