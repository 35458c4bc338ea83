// Part of the stand-in for the Unity engine: PlayerPrefs, kept in memory.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Saved values by key, in memory for the run; a value read as the wrong kind gives the default.</summary>
	public sealed class PlayerPrefs
	{
		internal static Dictionary<string, object> s_Values = new Dictionary<string, object>();

		public static bool HasKey(string key)
		{
			return s_Values.ContainsKey(key);
		}

		public static string GetString(string key)
		{
			return GetString(key, "");
		}

		public static string GetString(string key, string defaultValue)
		{
			object value;
			return s_Values.TryGetValue(key, out value) && value is string ? (string)value : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			s_Values[key] = value;
		}
	}
}
