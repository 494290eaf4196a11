/*
 * Base of the node tree and home of the parser. Most members are defaults that subclasses
 * override, so on a leaf, reading a key or index gives null and writes are dropped. The As*
 * getters parse Value with the invariant culture and give 0 or false on failure. Parse walks the
 * text with one shared index through ParseValue and ParseString.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace SimpleJSON
{
	public class JSONNode
	{
		public virtual JSONNode this[int aIndex] { get { return null; } set { } }

		public virtual JSONNode this[string aKey] { get { return null; } set { } }

		public virtual string Value { get { return ""; } set { } }

		public virtual int Count { get { return 0; } }

		public virtual void Add(string aKey, JSONNode aItem)
		{
		}

		public virtual void Add(JSONNode aItem)
		{
			// A subclass that overrides only the keyed Add still gets append-by-item through this.
			this.Add("", aItem);
		}

		public virtual JSONNode Remove(string aKey)
		{
			return null;
		}

		public virtual JSONNode Remove(int aIndex)
		{
			return null;
		}

		public virtual JSONNode Remove(JSONNode aNode)
		{
			return aNode;
		}

		public virtual IEnumerable<JSONNode> Children
		{
			get
			{
				yield break;
			}
		}

		public override string ToString()
		{
			return "JSONNode";
		}

		public virtual string ToString(string aPrefix)
		{
			return this.ToString();
		}

		public virtual string ToJSON(int prefix)
		{
			return this.ToString();
		}

		public virtual void Serialize(BinaryWriter aWriter)
		{
		}

		public int AsInt
		{
			get
			{
				int v;
				// TryParse leaves v at 0 on failure, so "abc", a missing key and even "1.5" (under
				// NumberStyles.Integer) read 0.
				int.TryParse(this.Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out v);
				return v;
			}
			set { this.Value = value.ToString(CultureInfo.InvariantCulture); }
		}

		public float AsFloat
		{
			get
			{
				float v;
				float.TryParse(this.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out v);
				return v;
			}
			set { this.Value = value.ToString(CultureInfo.InvariantCulture); }
		}

		public double AsDouble
		{
			get
			{
				double v;
				double.TryParse(this.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out v);
				return v;
			}
			set { this.Value = value.ToString(CultureInfo.InvariantCulture); }
		}

		public bool AsBool
		{
			get
			{
				bool v;
				if (bool.TryParse(this.Value, out v))
				{
					return v;
				}
				// Non-boolean text counts as true when not empty, so "0" and "no" read true.
				return !string.IsNullOrEmpty(this.Value);
			}
			set { this.Value = value ? "true" : "false"; }
		}

		public JSONArray AsArray { get { return this as JSONArray; } }

		public JSONClass AsObject { get { return this as JSONClass; } }

		public static implicit operator JSONNode(string s)
		{
			return new JSONData(s);
		}

		public static implicit operator string(JSONNode d)
		{
			return ((object)d == null) ? null : d.Value;
		}

		// A JSONLazyCreator (a missing key) equals null.
		public static bool operator ==(JSONNode a, object b)
		{
			// Apart from a lazy creator against null, this is reference equality, so two JSONData
			// with the same text are not equal.
			if (b == null && a is JSONLazyCreator)
			{
				return true;
			}
			return object.ReferenceEquals(a, b);
		}

		public static bool operator !=(JSONNode a, object b)
		{
			return !(a == b);
		}

		public override bool Equals(object obj)
		{
			return this == obj;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public static string Escape(string aText)
		{
			StringBuilder result = new StringBuilder();
			foreach (char c in aText)
			{
				if (c == '"' || c == '\\')
				{
					result.Append('\\').Append(c);
				}
				else if (c == '\n')
				{
					result.Append("\\n");
				}
				else if (c < ' ')
				{
					result.Append("\\u").Append(((int)c).ToString("x4"));
				}
				else
				{
					result.Append(c);
				}
			}
			return result.ToString();
		}

		public static JSONNode Parse(string aJSON)
		{
			int i = 0;
			// Blank input gives null instead of a node; a lone bare token such as 42 parses as an
			// unquoted JSONData.
			return aJSON.Trim() == "" ? null : ParseValue(aJSON, ref i);
		}

		private static char Next(string s, ref int i)
		{
			while (char.IsWhiteSpace(s[i]))
			{
				i++;
			}
			return s[i];
		}

		private static JSONNode ParseValue(string s, ref int i)
		{
			char c = Next(s, ref i);
			if (c == '{' || c == '[')
			{
				JSONNode node = c == '{' ? (JSONNode)new JSONClass() : new JSONArray();
				char end = c == '{' ? '}' : ']';
				i++;
				while (Next(s, ref i) != end)
				{
					string key = null;
					if (c == '{')
					{
						key = ParseString(s, ref i);
						Next(s, ref i);
						i++;
					}
					JSONNode item = ParseValue(s, ref i);
					if (key == null)
					{
						node.Add(item);
					}
					else
					{
						node[key] = item;
					}
					// A comma is skipped if present but not required, so [1 2] reads as two items.
					if (Next(s, ref i) == ',')
					{
						i++;
					}
				}
				i++;
				return node;
			}
			if (c == '"')
			{
				return new JSONData(ParseString(s, ref i));
			}
			int start = i;
			// A bare token runs to the next comma, closing bracket, whitespace or the end, so
			// true, 12.5 and null stay unquoted text.
			while (i < s.Length && ",}] \t\r\n".IndexOf(s[i]) < 0)
			{
				i++;
			}
			return new JSONData(s.Substring(start, i - start), false);
		}

		private static string ParseString(string s, ref int i)
		{
			StringBuilder result = new StringBuilder();
			for (i++; s[i] != '"'; i++)
			{
				char c = s[i];
				if (c == '\\')
				{
					c = s[++i];
					int k = "bfnrt".IndexOf(c);
					if (k >= 0)
					{
						c = "\b\f\n\r\t"[k];
					}
					else if (c == 'u')
					{
						c = (char)int.Parse(s.Substring(i + 1, 4), NumberStyles.HexNumber);
						i += 4;
					}
				}
				result.Append(c);
			}
			i++;
			return result.ToString();
		}
	}
}
