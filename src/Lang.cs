using UnityEngine;
using SimpleJSON;

/// <summary>
/// English texts from json/lang.
/// </summary>
public class Lang
{
	private static JSONArray records;

	/// <summary>
	/// string.Empty when the key has no text.
	/// </summary>
	public static string get(string key)
	{
		if (records == null)
		{
			TextAsset txt = Resources.Load("json/lang", typeof(TextAsset)) as TextAsset;
			records = JSON.Parse(txt.text)["RECORDS"].AsArray;
		}
		for (int i = 0; i < records.Count; i++)
		{
			if (records[i]["key"].Value == key)
				return records[i]["value"].Value;
		}
		return string.Empty;
	}
}
