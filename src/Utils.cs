/*
 * Helper functions: a lowercase hexadecimal MD5 digest of a string's UTF-8 bytes, and a localized
 * minutes-and-seconds label.
 */
using UnityEngine;

using System;
using System.Security.Cryptography;
using System.Text;

public static class Utils
{
	public static string MD5(string strToEncrypt)
	{
	    System.Text.UTF8Encoding ue = new System.Text.UTF8Encoding();//("UTF8 = UTF-8") http://msdn.microsoft.com/en-us/library/system.text.utf8encoding.aspx
	    byte[] bytes = ue.GetBytes(strToEncrypt);
	    
	    // hash bytes
	    MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
	    byte[] hashBytes = md5.ComputeHash(bytes);
	    
	    // Convert the hash bytes to a string (base 16)
	    string hashString = "";
	    
	    for (int i = 0; i < hashBytes.Length; i++)
	    {
	        // Each byte becomes two hex digits, zero-padded; 16 bytes already give 32 characters.
	        hashString += System.Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
	    }
	    
	    return hashString.PadLeft(32, '0');
	}

	public static string FloatToTimeString(float sec)
	{
		int intSec = (int)Mathf.Floor(sec);

		// Integer division; for example, 75 gives 1.
		int minutes = (int)Mathf.Floor(intSec/60);
		int secs = (int)Mathf.Floor(intSec%60);

		string str = string.Empty;

		if (minutes > 0)
			str += minutes.ToString() + " " + Lang.get("min") + " ";

		// Tenths are rounded and added to the whole seconds. 75.46 gives "1 min 15.5 sec", but
		// 75.96 gives "1 min 16 sec", and 59.96 gives "60 sec" because minutes come from the
		// floored value.
		str += (secs + Mathf.Round((sec%1) * 10) / 10).ToString() + " " + Lang.get("sec");

		return str;
	}
	
}
