// Replacement of MiniJSON (JSON library): Json.Serialize and Json.Deserialize. Objects read back as
// Dictionary<string,object>, arrays as List<object>, whole numbers as long, other numbers as double.
// A DateTime is written as a round-trip ("o") string, other values that JSON lacks as their text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace MiniJSON
{
	public static class Json
	{
		// The value of the JSON text, or null when the text is empty or not JSON.
		public static object Deserialize(string json)
		{
			if (json == null)
				return null;
			Parser parser = new Parser(json);
			try
			{
				object value = parser.ReadValue();
				parser.SkipBlanks();
				return parser.AtEnd ? value : null;
			}
			catch (FormatException)
			{
				return null;
			}
		}

		public static string Serialize(object obj)
		{
			StringBuilder sb = new StringBuilder();
			Write(sb, obj);
			return sb.ToString();
		}

		static void Write(StringBuilder sb, object value)
		{
			if (value == null)
				sb.Append("null");
			else if (value is string || value is char)
				WriteString(sb, value.ToString());
			else if (value is bool)
				sb.Append((bool)value ? "true" : "false");
			else if (value is IDictionary)
			{
				IDictionary dict = (IDictionary)value;
				sb.Append('{');
				bool first = true;
				foreach (DictionaryEntry entry in dict)
				{
					if (!first)
						sb.Append(',');
					first = false;
					WriteString(sb, entry.Key.ToString());
					sb.Append(':');
					Write(sb, entry.Value);
				}
				sb.Append('}');
			}
			else if (value is IList)
			{
				sb.Append('[');
				bool first = true;
				foreach (object item in (IList)value)
				{
					if (!first)
						sb.Append(',');
					first = false;
					Write(sb, item);
				}
				sb.Append(']');
			}
			else if (value is float)
				sb.Append(((float)value).ToString("R", CultureInfo.InvariantCulture));
			else if (value is double || value is decimal)
				sb.Append(Convert.ToDouble(value).ToString("R", CultureInfo.InvariantCulture));
			else if (value is Enum)
				sb.Append(Convert.ToInt64(value));
			else if (value is IConvertible && ((IConvertible)value).GetTypeCode() >= TypeCode.SByte && ((IConvertible)value).GetTypeCode() <= TypeCode.UInt64)
				sb.Append(Convert.ToString(value, CultureInfo.InvariantCulture));
			else if (value is DateTime)
				WriteString(sb, ((DateTime)value).ToString("o", CultureInfo.InvariantCulture));
			else
				WriteString(sb, value.ToString());
		}

		static void WriteString(StringBuilder sb, string s)
		{
			sb.Append('"');
			foreach (char c in s)
			{
				switch (c)
				{
					case '"': sb.Append("\\\""); break;
					case '\\': sb.Append("\\\\"); break;
					case '\b': sb.Append("\\b"); break;
					case '\f': sb.Append("\\f"); break;
					case '\n': sb.Append("\\n"); break;
					case '\r': sb.Append("\\r"); break;
					case '\t': sb.Append("\\t"); break;
					default:
						if (c < ' ')
							sb.Append("\\u").Append(((int)c).ToString("x4"));
						else
							sb.Append(c);
						break;
				}
			}
			sb.Append('"');
		}

		sealed class Parser
		{
			readonly string text;
			int pos;

			public Parser(string text) { this.text = text; }

			public bool AtEnd { get { return pos >= text.Length; } }

			public void SkipBlanks()
			{
				while (pos < text.Length && char.IsWhiteSpace(text[pos]))
					pos++;
			}

			char Next()
			{
				if (AtEnd)
					throw new FormatException();
				return text[pos++];
			}

			void Expect(string word)
			{
				if (string.CompareOrdinal(text, pos, word, 0, word.Length) != 0)
					throw new FormatException();
				pos += word.Length;
			}

			public object ReadValue()
			{
				SkipBlanks();
				if (AtEnd)
					throw new FormatException();
				char c = text[pos];
				switch (c)
				{
					case '{': return ReadObject();
					case '[': return ReadArray();
					case '"': return ReadString();
					case 't': Expect("true"); return true;
					case 'f': Expect("false"); return false;
					case 'n': Expect("null"); return null;
				}
				if (c == '-' || char.IsDigit(c))
					return ReadNumber();
				throw new FormatException();
			}

			Dictionary<string, object> ReadObject()
			{
				Dictionary<string, object> dict = new Dictionary<string, object>();
				pos++;
				SkipBlanks();
				if (!AtEnd && text[pos] == '}')
				{
					pos++;
					return dict;
				}
				while (true)
				{
					SkipBlanks();
					if (AtEnd || text[pos] != '"')
						throw new FormatException();
					string key = ReadString();
					SkipBlanks();
					if (Next() != ':')
						throw new FormatException();
					dict[key] = ReadValue();
					SkipBlanks();
					char c = Next();
					if (c == '}')
						return dict;
					if (c != ',')
						throw new FormatException();
				}
			}

			List<object> ReadArray()
			{
				List<object> list = new List<object>();
				pos++;
				SkipBlanks();
				if (!AtEnd && text[pos] == ']')
				{
					pos++;
					return list;
				}
				while (true)
				{
					list.Add(ReadValue());
					SkipBlanks();
					char c = Next();
					if (c == ']')
						return list;
					if (c != ',')
						throw new FormatException();
				}
			}

			string ReadString()
			{
				StringBuilder sb = new StringBuilder();
				pos++;
				while (true)
				{
					char c = Next();
					if (c == '"')
						return sb.ToString();
					if (c != '\\')
					{
						sb.Append(c);
						continue;
					}
					c = Next();
					switch (c)
					{
						case 'b': sb.Append('\b'); break;
						case 'f': sb.Append('\f'); break;
						case 'n': sb.Append('\n'); break;
						case 'r': sb.Append('\r'); break;
						case 't': sb.Append('\t'); break;
						case 'u':
							if (pos + 4 > text.Length)
								throw new FormatException();
							sb.Append((char)int.Parse(text.Substring(pos, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture));
							pos += 4;
							break;
						default: sb.Append(c); break;
					}
				}
			}

			object ReadNumber()
			{
				int start = pos;
				while (pos < text.Length && "+-0123456789.eE".IndexOf(text[pos]) >= 0)
					pos++;
				string number = text.Substring(start, pos - start);
				long whole;
				if (number.IndexOfAny(new char[] { '.', 'e', 'E' }) < 0 && long.TryParse(number, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out whole))
					return whole;
				double real;
				if (double.TryParse(number, NumberStyles.Float, CultureInfo.InvariantCulture, out real))
					return real;
				throw new FormatException();
			}
		}
	}
}
