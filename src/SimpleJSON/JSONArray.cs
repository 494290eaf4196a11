/*
 * JSON array node backed by a list. Reads outside the list return a lazy creator instead of
 * throwing. Writes to an out-of-range index or to any string key append, so arr[arr.Count] = x and
 * arr["k"] = x both add an item. Output comes as compact ToString, indented ToString(prefix) or
 * ToJSON, or a binary form tagged 1.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace SimpleJSON
{
	public class JSONArray : JSONNode, IEnumerable
	{
		private List<JSONNode> m_List = new List<JSONNode>();

		public override JSONNode this[int aIndex]
		{
			get
			{
				if (aIndex < 0 || aIndex >= this.m_List.Count)
				{
					// The creator has a null key, so assigning through it reaches the inherited
					// Add(item), which appends to this array.
					return new JSONLazyCreator(this, null);
				}
				return this.m_List[aIndex];
			}
			set
			{
				if (aIndex < 0 || aIndex >= this.m_List.Count)
				{
					this.m_List.Add(value);
				}
				else
				{
					this.m_List[aIndex] = value;
				}
			}
		}

		public override JSONNode this[string aKey]
		{
			get { return new JSONLazyCreator(this, null); }
			set { this.m_List.Add(value); }
		}

		public override int Count
		{
			get
			{
				return this.m_List.Count;
			}
		}

		public override void Add(string aKey, JSONNode aItem)
		{
			this.m_List.Add(aItem);
		}

		public override JSONNode Remove(int aIndex)
		{
			if (aIndex < 0 || aIndex >= this.m_List.Count)
			{
				// An out-of-range index returns null and leaves the list unchanged.
				return null;
			}
			JSONNode result = this.m_List[aIndex];
			this.m_List.RemoveAt(aIndex);
			return result;
		}

		public override JSONNode Remove(JSONNode aNode)
		{
			this.m_List.Remove(aNode);
			return aNode;
		}

		public override IEnumerable<JSONNode> Children
		{
			get
			{
				return this.m_List;
			}
		}

		public IEnumerator GetEnumerator()
		{
			return this.m_List.GetEnumerator();
		}

		public override string ToString()
		{
			// Joins each child's ToString, so a number and a string give [1, "a"].
			return "[" + string.Join(", ", this.m_List) + "]";
		}

		public override string ToString(string aPrefix)
		{
			string text = "\n" + aPrefix + "   ";
			return "[ " + string.Join(", ", this.m_List.Select(N => text + N.ToString(aPrefix + "   "))) + "\n" + aPrefix + "]";
		}

		public override string ToJSON(int prefix)
		{
			string text = new string(' ', (prefix + 1) * 2);
			return "[ " + string.Join(", ", this.m_List.Select(N => "\n" + text + N.ToJSON(prefix + 1))) + "\n" + text + "]";
		}

		public override void Serialize(BinaryWriter aWriter)
		{
			aWriter.Write((byte)1);
			aWriter.Write(this.m_List.Count);
			foreach (JSONNode N in this.m_List)
			{
				N.Serialize(aWriter);
			}
		}
	}
}
