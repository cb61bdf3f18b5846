// Stands in for the NiceJson library in its two copies: GSSNiceJson.JsonNode (the base of src's JsonBasic and JsonObject)
// and PMNiceJson.JsonNode (RateMePanel parses a store lookup answer with it). Real JSON: escaping, parsing, printing.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace GSSNiceJson
{
	[Serializable]
	public abstract class JsonNode
	{
		public const string STRING_LITERAL_NULL = "null";
		public const string STRING_LITERAL_TRUE = "true";
		public const string STRING_LITERAL_FALSE = "false";

		protected JsonNode()
		{
		}

		public abstract string ToJsonString();

		// The text of a JSON string literal without its quotes.
		public static string EscapeString(string input)
		{
			var builder = new StringBuilder(input.Length);
			foreach (char c in input)
			{
				switch (c)
				{
					case '"': builder.Append("\\\""); break;
					case '\\': builder.Append("\\\\"); break;
					case '\b': builder.Append("\\b"); break;
					case '\f': builder.Append("\\f"); break;
					case '\n': builder.Append("\\n"); break;
					case '\r': builder.Append("\\r"); break;
					case '\t': builder.Append("\\t"); break;
					default:
						if (c < ' ')
						{
							builder.Append("\\u").Append(((int)c).ToString("x4"));
						}
						else
						{
							builder.Append(c);
						}
						break;
				}
			}
			return builder.ToString();
		}
	}
}

namespace PMNiceJson
{
	// One JSON value: null, bool, number (double), string, array (List<JsonNode>) or object (Dictionary<string, JsonNode>).
	public class JsonNode
	{
		private readonly object _value;

		private JsonNode(object value)
		{
			_value = value;
		}

		public JsonNode this[string key]
		{
			get { return ((Dictionary<string, JsonNode>)_value)[key]; }
		}

		public JsonNode this[int index]
		{
			get { return ((List<JsonNode>)_value)[index]; }
		}

		public bool ContainsKey(string key)
		{
			var dictionary = _value as Dictionary<string, JsonNode>;
			return dictionary != null && dictionary.ContainsKey(key);
		}

		public static explicit operator int(JsonNode node)
		{
			return Convert.ToInt32((double)node._value);
		}

		public string ToJsonPrettyPrintString()
		{
			var builder = new StringBuilder();
			Write(builder, 0);
			return builder.ToString();
		}

		private void Write(StringBuilder builder, int depth)
		{
			string indent = new string('\t', depth + 1);
			if (_value == null)
			{
				builder.Append(GSSNiceJson.JsonNode.STRING_LITERAL_NULL);
			}
			else if (_value is bool)
			{
				builder.Append((bool)_value ? GSSNiceJson.JsonNode.STRING_LITERAL_TRUE : GSSNiceJson.JsonNode.STRING_LITERAL_FALSE);
			}
			else if (_value is double)
			{
				builder.Append(((double)_value).ToString("R", CultureInfo.InvariantCulture));
			}
			else if (_value is string)
			{
				builder.Append('"').Append(GSSNiceJson.JsonNode.EscapeString((string)_value)).Append('"');
			}
			else if (_value is List<JsonNode>)
			{
				var list = (List<JsonNode>)_value;
				builder.Append('[');
				for (int i = 0; i < list.Count; i++)
				{
					builder.Append(i == 0 ? "\n" : ",\n").Append(indent);
					list[i].Write(builder, depth + 1);
				}
				builder.Append(list.Count == 0 ? "" : "\n" + indent.Substring(1)).Append(']');
			}
			else
			{
				var dictionary = (Dictionary<string, JsonNode>)_value;
				builder.Append('{');
				bool first = true;
				foreach (var pair in dictionary)
				{
					builder.Append(first ? "\n" : ",\n").Append(indent);
					builder.Append('"').Append(GSSNiceJson.JsonNode.EscapeString(pair.Key)).Append("\" : ");
					pair.Value.Write(builder, depth + 1);
					first = false;
				}
				builder.Append(first ? "" : "\n" + indent.Substring(1)).Append('}');
			}
		}

		public static JsonNode ParseJsonString(string json)
		{
			int position = 0;
			JsonNode node = ParseValue(json, ref position);
			SkipSpace(json, ref position);
			if (position != json.Length)
			{
				throw new FormatException("JSON: unexpected text at " + position);
			}
			return node;
		}

		private static JsonNode ParseValue(string json, ref int position)
		{
			SkipSpace(json, ref position);
			if (position >= json.Length)
			{
				throw new FormatException("JSON: unexpected end");
			}
			char c = json[position];
			if (c == '{')
			{
				var dictionary = new Dictionary<string, JsonNode>();
				position++;
				SkipSpace(json, ref position);
				if (Peek(json, position) == '}')
				{
					position++;
					return new JsonNode(dictionary);
				}
				while (true)
				{
					SkipSpace(json, ref position);
					string key = ParseString(json, ref position);
					SkipSpace(json, ref position);
					Expect(json, ref position, ':');
					dictionary[key] = ParseValue(json, ref position);
					SkipSpace(json, ref position);
					if (Peek(json, position) == ',')
					{
						position++;
						continue;
					}
					Expect(json, ref position, '}');
					return new JsonNode(dictionary);
				}
			}
			if (c == '[')
			{
				var list = new List<JsonNode>();
				position++;
				SkipSpace(json, ref position);
				if (Peek(json, position) == ']')
				{
					position++;
					return new JsonNode(list);
				}
				while (true)
				{
					list.Add(ParseValue(json, ref position));
					SkipSpace(json, ref position);
					if (Peek(json, position) == ',')
					{
						position++;
						continue;
					}
					Expect(json, ref position, ']');
					return new JsonNode(list);
				}
			}
			if (c == '"')
			{
				return new JsonNode(ParseString(json, ref position));
			}
			foreach (string literal in new[] { GSSNiceJson.JsonNode.STRING_LITERAL_NULL, GSSNiceJson.JsonNode.STRING_LITERAL_TRUE, GSSNiceJson.JsonNode.STRING_LITERAL_FALSE })
			{
				if (string.CompareOrdinal(json, position, literal, 0, literal.Length) == 0)
				{
					position += literal.Length;
					return new JsonNode(literal == GSSNiceJson.JsonNode.STRING_LITERAL_NULL ? null : (object)(literal == GSSNiceJson.JsonNode.STRING_LITERAL_TRUE));
				}
			}
			int start = position;
			while (position < json.Length && "+-0123456789.eE".IndexOf(json[position]) >= 0)
			{
				position++;
			}
			double number;
			if (position == start || !double.TryParse(json.Substring(start, position - start), NumberStyles.Float, CultureInfo.InvariantCulture, out number))
			{
				throw new FormatException("JSON: bad value at " + start);
			}
			return new JsonNode(number);
		}

		private static string ParseString(string json, ref int position)
		{
			Expect(json, ref position, '"');
			var builder = new StringBuilder();
			while (true)
			{
				if (position >= json.Length)
				{
					throw new FormatException("JSON: unterminated string");
				}
				char c = json[position++];
				if (c == '"')
				{
					return builder.ToString();
				}
				if (c != '\\')
				{
					builder.Append(c);
					continue;
				}
				char e = json[position++];
				switch (e)
				{
					case 'b': builder.Append('\b'); break;
					case 'f': builder.Append('\f'); break;
					case 'n': builder.Append('\n'); break;
					case 'r': builder.Append('\r'); break;
					case 't': builder.Append('\t'); break;
					case 'u':
						builder.Append((char)int.Parse(json.Substring(position, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture));
						position += 4;
						break;
					default: builder.Append(e); break;
				}
			}
		}

		private static void SkipSpace(string json, ref int position)
		{
			while (position < json.Length && char.IsWhiteSpace(json[position]))
			{
				position++;
			}
		}

		private static char Peek(string json, int position)
		{
			return position < json.Length ? json[position] : '\0';
		}

		private static void Expect(string json, ref int position, char c)
		{
			if (Peek(json, position) != c)
			{
				throw new FormatException("JSON: expected '" + c + "' at " + position);
			}
			position++;
		}
	}
}
