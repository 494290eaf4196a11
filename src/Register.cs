using UnityEngine;
using SimpleJSON;

/// <summary>
/// Named numbers kept across runs, all in one JSON object under the PlayerPrefs key "register".
/// </summary>
public static class Register
{
	public static void IncreaseIterator(string key)
	{
		SetValue(key, GetNumber(key) + 1);
	}

	public static void SetValue(string key, float value)
	{
		JSONClass json = GenerateJson();
		json[key] = new JSONData(value);
		PlayerPrefs.SetString("register", json.ToString());
		PlayerPrefs.Save();
	}

	/// <summary>
	/// 0 when the key was never set.
	/// </summary>
	public static float GetNumber(string key)
	{
		return GenerateJson()[key].AsFloat;
	}

	public static JSONClass GenerateJson()
	{
		return JSON.Parse(PlayerPrefs.GetString("register", "{}")).AsObject;
	}
}
