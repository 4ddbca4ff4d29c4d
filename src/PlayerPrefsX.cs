using UnityEngine;
using System;
using System.Text;
using System.Security.Cryptography;
using CodeStage.AntiCheat.ObscuredTypes;

// 本地存档：在 PlayerPrefs 上加 bool 和数组的存取
public class PlayerPrefsX
{
	public static void SetInt(string key, int value) { PlayerPrefs.SetInt(key, value); }
	public static int GetInt(string key) { return PlayerPrefs.GetInt(key, 0); }
	public static void SetFloat(string key, float value) { PlayerPrefs.SetFloat(key, value); }
	public static float GetFloat(string key) { return PlayerPrefs.GetFloat(key, 0f); }
	public static void SetString(string key, string value) { PlayerPrefs.SetString(key, value); }
	public static string GetString(string key, string defaultValue = "") { return PlayerPrefs.GetString(key, defaultValue); }
	public static void SetBool(string key, bool value) { PlayerPrefs.SetInt(key, value ? 1 : 0); }
	/// <summary>
	/// Only a stored 1 reads as true. Any other int, or a missing key, reads as false.
	/// </summary>
	public static bool GetBool(string key) { return PlayerPrefs.GetInt(key, 0) == 1; }
	public static bool hasKey(string key) { return PlayerPrefs.HasKey(key); }
	public static void Save() { PlayerPrefs.Save(); }
	public static void DeleteAll() { PlayerPrefs.DeleteAll(); }

	// 数组存成一个字符串：元素个数在前，逗号分隔
	private static void SetArray(string key, string[] items)
	{
		// [5, 7] is stored as "2,5,7" and an empty array as "0". items must not be null.
		PlayerPrefs.SetString(key, items.Length + (items.Length > 0 ? "," + string.Join(",", items) : ""));
	}

	private static string[] GetArray(string key)
	{
		// A missing key reads as "0", which gives an empty array.
		string[] parts = PlayerPrefs.GetString(key, "0").Split(',');
		int count;
		// A bad or mismatched count gives an empty array, not a partial one. For example, "3,5,7"
		// claims 3 items but holds 2.
		if (!int.TryParse(parts[0], out count) || count != parts.Length - 1)
			return new string[0];
		string[] items = new string[count];
		Array.Copy(parts, 1, items, 0, count);
		return items;
	}

	public static void SetIntArray(string key, int[] values)
	{
		SetArray(key, Array.ConvertAll(values, v => v.ToString()));
	}

	public static void SetIntArray(string key, ObscuredInt[] values)
	{
		SetArray(key, Array.ConvertAll(values, v => ((int)v).ToString()));
	}

	public static int[] GetIntArray(string key)
	{
		// int.Parse throws if a stored item is not a number.
		return Array.ConvertAll(GetArray(key), int.Parse);
	}

	public static ObscuredInt[] GetIntArrayObs(string key)
	{
		return Array.ConvertAll(GetArray(key), s => (ObscuredInt)int.Parse(s));
	}

	public static void SetBoolArray(string key, bool[] values)
	{
		SetArray(key, Array.ConvertAll(values, v => v ? "1" : "0"));
	}

	public static bool[] GetBoolArray(string key)
	{
		// Only "1" reads as true.
		return Array.ConvertAll(GetArray(key), s => s == "1");
	}

	// 字符串可能含逗号，逐个转 base64
	public static void SetStringArray(string key, string[] values)
	{
		// A null string is stored as empty and reads back as "", not null.
		SetArray(key, Array.ConvertAll(values, v => Convert.ToBase64String(Encoding.UTF8.GetBytes(v ?? ""))));
	}

	public static string[] GetStringArray(string key)
	{
		return Array.ConvertAll(GetArray(key), s => Encoding.UTF8.GetString(Convert.FromBase64String(s)));
	}

	public static string Md5Sum(string strToEncrypt)
	{
		// Gives 32 lowercase hex characters for the 16-byte hash.
		byte[] hash = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(strToEncrypt));
		StringBuilder sb = new StringBuilder();
		foreach (byte b in hash)
			sb.Append(b.ToString("x2"));
		return sb.ToString();
	}
}
