// Stand-in for SimpleJson's JsonObject: a string-keyed dictionary whose ToString writes it as JSON.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace SimpleJson
{
	public class JsonObject : Dictionary<string, object>
	{
		public override string ToString()
		{
			var sb = new StringBuilder();
			Write(sb, this);
			return sb.ToString();
		}

		static void Write(StringBuilder sb, object v)
		{
			// Enums are written as quoted names in this stub, whereas SimpleJson writes them as
			// numbers.
			if (v == null) sb.Append("null");
			else if (v is bool b) sb.Append(b ? "true" : "false");
			else if (v is string || v is char || v is System.Enum) Quote(sb, v.ToString());
			else if (v is System.IConvertible c) sb.Append(c.ToString(CultureInfo.InvariantCulture));
			else if (v is IDictionary<string, object> d)
			{
				sb.Append('{');
				bool first = true;
				foreach (var kv in d)
				{
					if (!first) sb.Append(',');
					first = false;
					Quote(sb, kv.Key);
					sb.Append(':');
					Write(sb, kv.Value);
				}
				sb.Append('}');
			}
			else if (v is IEnumerable e)
			{
				sb.Append('[');
				bool first = true;
				foreach (object x in e) { if (!first) sb.Append(','); first = false; Write(sb, x); }
				sb.Append(']');
			}
			else Quote(sb, v.ToString());
		}

		static void Quote(StringBuilder sb, string s)
		{
			sb.Append('"');
			foreach (char ch in s)
			{
				if (ch == '"' || ch == '\\') sb.Append('\\').Append(ch);
				else if (ch < ' ') sb.Append("\\u").Append(((int)ch).ToString("x4"));
				else sb.Append(ch);
			}
			sb.Append('"');
		}
	}
}
