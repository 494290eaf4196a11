/*
 * Leaf node holding its text and whether it prints quoted. The numeric constructors format with
 * the invariant culture, so 1.5f gives 1.5 on every locale and prints bare.
 */
using System;
using System.Globalization;
using System.IO;

namespace SimpleJSON
{
	/// <summary>
	/// A string, number or bool. Numbers and bools (and bare tokens read by Parse) print unquoted.
	/// </summary>
	public class JSONData : JSONNode
	{
		private string m_Data;
		private bool m_Quoted;

		public override string Value
		{
			get
			{
				return this.m_Data;
			}
			set
			{
				this.m_Data = value;
				// Setting Value always marks it quoted, so AsInt = 5 on a number makes it print as
				// the string "5".
				this.m_Quoted = true;
			}
		}

		internal JSONData(string aData, bool aQuoted)
		{
			this.m_Data = aData;
			this.m_Quoted = aQuoted;
		}

		public JSONData(string aData) : this(aData, true)
		{
		}

		public JSONData(float aData) : this(aData.ToString(CultureInfo.InvariantCulture), false)
		{
		}

		public JSONData(double aData) : this(aData.ToString(CultureInfo.InvariantCulture), false)
		{
		}

		public JSONData(int aData) : this(aData.ToString(CultureInfo.InvariantCulture), false)
		{
		}

		public JSONData(bool aData) : this(aData ? "true" : "false", false)
		{
		}

		public override string ToString()
		{
			return this.m_Quoted ? "\"" + JSONNode.Escape(this.m_Data) + "\"" : this.m_Data;
		}

		public override void Serialize(BinaryWriter aWriter)
		{
			aWriter.Write((byte)3);
			// Only the text is written; the quoted flag is lost.
			aWriter.Write(this.m_Data);
		}
	}
}
