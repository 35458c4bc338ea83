// Part of the stand-in for the Unity engine: Debug, which writes to the console and keeps the lines.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Writes each line to the console and keeps it in Host.Log; errors start with "Error: ", warnings with "Warning: ".</summary>
	public sealed class Debug
	{
		internal static List<string> s_Log = new List<string>();

		public static void Log(object message)
		{
			Write("", message);
		}

		public static void LogWarning(object message)
		{
			Write("Warning: ", message);
		}

		public static void LogError(object message)
		{
			Write("Error: ", message);
		}

		private static void Write(string prefix, object message)
		{
			string line = prefix + (message == null ? "Null" : message.ToString());
			s_Log.Add(line);
			Console.Out.WriteLine(line);
		}
	}
}
