/*
 * Implements the object node of the SimpleJSON tree as a string-keyed dictionary of child nodes.
 * Reads by key or index, removal, enumeration, three text renderings and binary serialization all
 * go through this dictionary. JSON.Parse is the entry point the chapter and level loaders use to
 * read resource text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace SimpleJSON
{
	public class JSONClass : JSONNode, IEnumerable
	{
		/// <summary>
		/// Index access, text output and serialization all follow this dictionary's enumeration
		/// order.
		/// </summary>
		private Dictionary<string, JSONNode> m_Dict = new Dictionary<string, JSONNode>();

		public override JSONNode this[string aKey]
		{
			get
			{
				if (this.m_Dict.ContainsKey(aKey))
				{
					return this.m_Dict[aKey];
				}
				// A missing key yields a JSONLazyCreator bound to this object and key instead of
				// null, so chained lookups like record["x"].AsInt can be made without a null
				// check.
				return new JSONLazyCreator(this, aKey);
			}
			set
			{
				if (this.m_Dict.ContainsKey(aKey))
				{
					this.m_Dict[aKey] = value;
				}
				else
				{
					this.m_Dict.Add(aKey, value);
				}
			}
		}

		public override JSONNode this[int aIndex]
		{
			get
			{
				// An out-of-range index returns null here, and the setter silently ignores it.
				if (aIndex < 0 || aIndex >= this.m_Dict.Count)
				{
					return null;
				}
				// ElementAt walks the enumeration, so the cost grows with the index.
				return this.m_Dict.ElementAt(aIndex).Value;
			}
			set
			{
				if (aIndex < 0 || aIndex >= this.m_Dict.Count)
				{
					return;
				}
				string key = this.m_Dict.ElementAt(aIndex).Key;
				this.m_Dict[key] = value;
			}
		}

		public override int Count
		{
			get
			{
				return this.m_Dict.Count;
			}
		}

		public override void Add(string aKey, JSONNode aItem)
		{
			if (!string.IsNullOrEmpty(aKey))
			{
				if (this.m_Dict.ContainsKey(aKey))
				{
					this.m_Dict[aKey] = aItem;
				}
				else
				{
					this.m_Dict.Add(aKey, aItem);
				}
			}
			else
			{
				// A null or empty key gets a fresh GUID key, so such items never overwrite each
				// other but cannot be looked up by name.
				this.m_Dict.Add(Guid.NewGuid().ToString(), aItem);
			}
		}

		public override JSONNode Remove(string aKey)
		{
			if (!this.m_Dict.ContainsKey(aKey))
			{
				return null;
			}
			JSONNode result = this.m_Dict[aKey];
			this.m_Dict.Remove(aKey);
			return result;
		}

		public override JSONNode Remove(int aIndex)
		{
			if (aIndex < 0 || aIndex >= this.m_Dict.Count)
			{
				return null;
			}
			KeyValuePair<string, JSONNode> item = this.m_Dict.ElementAt(aIndex);
			this.m_Dict.Remove(item.Key);
			return item.Value;
		}

		public override JSONNode Remove(JSONNode aNode)
		{
			try
			{
				// Matches by node equality; First throws when nothing matches, and the catch turns
				// that into null.
				KeyValuePair<string, JSONNode> item = (from k in this.m_Dict
				where k.Value == aNode
				select k).First();
				this.m_Dict.Remove(item.Key);
				return aNode;
			}
			catch
			{
				return null;
			}
		}

		public override IEnumerable<JSONNode> Children
		{
			get
			{
				foreach (KeyValuePair<string, JSONNode> N in this.m_Dict)
				{
					yield return N.Value;
				}
			}
		}

		public IEnumerator GetEnumerator()
		{
			foreach (KeyValuePair<string, JSONNode> N in this.m_Dict)
			{
				yield return N;
			}
		}

		public override string ToString()
		{
			string text = "{";
			foreach (KeyValuePair<string, JSONNode> current in this.m_Dict)
			{
				// The text is "{" before the first entry, so the comma is only added once an entry
				// has made it longer than two characters.
				if (text.Length > 2)
				{
					text += ", ";
				}
				text += "\"" + JSONNode.Escape(current.Key) + "\":" + current.Value.ToString();
			}
			text += "}";
			return text;
		}

		public override string ToString(string aPrefix)
		{
			string text = "{ ";
			foreach (KeyValuePair<string, JSONNode> current in this.m_Dict)
			{
				if (text.Length > 3)
				{
					text += ", ";
				}
				text = text + "\n" + aPrefix + "   ";
				text += "\"" + JSONNode.Escape(current.Key) + "\" : " + current.Value.ToString(aPrefix + "   ");
			}
			text = text + "\n" + aPrefix + "}";
			return text;
		}

		public override string ToJSON(int prefix)
		{
            // Entries are indented two spaces per nesting level plus one; for example, prefix 0
            // gives two spaces.
            string indent = new string(' ', (prefix + 1) * 2);
            string text = "{ ";
            foreach (KeyValuePair<string, JSONNode> current in this.m_Dict)
            {
                if (text.Length > 3)
                {
                    text += ", ";
                }
                text = text + "\n" + indent;
                text += string.Format("\"{0}\": {1}", JSONNode.Escape(current.Key), current.Value.ToJSON(prefix + 1));
            }
            text = text + "\n" + indent + "}";
            return text;
		}

		public override void Serialize(BinaryWriter aWriter)
		{
			// Writes a type tag of 2, then the entry count, then each key followed by its child's
			// own serialized form.
			aWriter.Write((byte)2);
			aWriter.Write(this.m_Dict.Count);
			foreach (string current in this.m_Dict.Keys)
			{
				aWriter.Write(current);
				this.m_Dict[current].Serialize(aWriter);
			}
		}
	}
	public static class JSON
	{
		public static JSONNode Parse(string aJSON)
		{
			return JSONNode.Parse(aJSON);
		}
	}
}
