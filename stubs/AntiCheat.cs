// Replacement for the anti-cheat package's obscured types (CodeStage.AntiCheat.ObscuredTypes), a
// Unity asset-store package that no registry serves. Values are kept as they are, not obscured,
// and ObscuredPrefs stores them plainly through PlayerPrefs.
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	public struct ObscuredInt
	{
		int value;
		public static implicit operator ObscuredInt (int value) { return new ObscuredInt { value = value }; }
		public static implicit operator int (ObscuredInt o) { return o.value; }
		public static ObscuredInt operator ++ (ObscuredInt o) { return o.value + 1; }
		public override string ToString () { return value.ToString (); }
	}

	public struct ObscuredBool
	{
		bool value;
		public static implicit operator ObscuredBool (bool value) { return new ObscuredBool { value = value }; }
		public static implicit operator bool (ObscuredBool o) { return o.value; }
		public override string ToString () { return value.ToString (); }
	}

	public struct ObscuredString
	{
		string value;
		public static implicit operator ObscuredString (string value) { return new ObscuredString { value = value }; }
		public static implicit operator string (ObscuredString o) { return o.value; }
		public override string ToString () { return value; }
	}

	public static class ObscuredPrefs
	{
		public static int GetInt (string key, int defaultValue = 0) { return PlayerPrefs.GetInt (key, defaultValue); }
		public static void SetInt (string key, int value) { PlayerPrefs.SetInt (key, value); }
		public static bool GetBool (string key, bool defaultValue = false) { return PlayerPrefs.GetInt (key, defaultValue ? 1 : 0) == 1; }
		public static void SetBool (string key, bool value) { PlayerPrefs.SetInt (key, value ? 1 : 0); }
		public static string GetString (string key, string defaultValue = "") { return PlayerPrefs.GetString (key, defaultValue); }
	}
}
