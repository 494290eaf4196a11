using System;

namespace SimpleJSON
{
	/// <summary>
	/// What a missing key (or index) reads as: an empty value equal to null. Assigning through it
	/// adds the key to its parent.
	/// </summary>
	internal class JSONLazyCreator : JSONNode
	{
		private JSONNode m_Node;
		private string m_Key;

		public JSONLazyCreator(JSONNode aNode, string aKey)
		{
			this.m_Node = aNode;
			this.m_Key = aKey;
		}

		private void Set(JSONNode aVal)
		{
			if (this.m_Key == null)
			{
				this.m_Node.Add(aVal);
			}
			else
			{
				this.m_Node.Add(this.m_Key, aVal);
			}
		}

		public override JSONNode this[int aIndex]
		{
			get { return new JSONLazyCreator(this, null); }
			set { this.Add(value); }
		}

		public override JSONNode this[string aKey]
		{
			get { return new JSONLazyCreator(this, aKey); }
			set { this.Add(aKey, value); }
		}

		public override string Value
		{
			get { return ""; }
			set { this.Set(new JSONData(value)); }
		}

		public override void Add(JSONNode aItem)
		{
			JSONArray tmp = new JSONArray();
			tmp.Add(aItem);
			this.Set(tmp);
		}

		public override void Add(string aKey, JSONNode aItem)
		{
			JSONClass tmp = new JSONClass();
			tmp.Add(aKey, aItem);
			this.Set(tmp);
		}

		public override string ToString()
		{
			return "";
		}
	}
}
