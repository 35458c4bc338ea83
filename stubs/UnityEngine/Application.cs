// Part of the stand-in for the Unity engine: Application (scene loads, quit), AsyncOperation, Screen and SleepTimeout.
using System;

namespace UnityEngine
{
	/// <summary>Scene loads and quitting.</summary>
	public sealed class Application
	{
		/// <summary>Loads the scene at the end of this frame; an unknown name logs an error.</summary>
		public static void LoadLevel(string name)
		{
			if (!Engine.s_Scenes.ContainsKey(name))
			{
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			Engine.RequestLoad(name, null);
		}

		/// <summary>Null for an unknown name; else the operation, done once the load at the end of this frame has run.</summary>
		public static AsyncOperation LoadLevelAsync(string name)
		{
			if (!Engine.s_Scenes.ContainsKey(name))
			{
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return null;
			}
			AsyncOperation operation = new AsyncOperation();
			Engine.RequestLoad(name, operation);
			return operation;
		}

		/// <summary>Asks the host to stop (Host.QuitRequested).</summary>
		public static void Quit()
		{
			Engine.s_QuitRequested = true;
		}
	}

	/// <summary>A coroutine yielding it resumes once it is done.</summary>
	public sealed class AsyncOperation : YieldInstruction
	{
		internal bool m_Done;

		internal AsyncOperation()
		{
		}

		public bool isDone
		{
			get { return m_Done; }
		}

		public float progress
		{
			get { return m_Done ? 1f : 0f; }
		}
	}

	/// <summary>The screen size in pixels, which the host sets (1280x720 at first).</summary>
	public sealed class Screen
	{
		internal static int s_Width = 1280;
		internal static int s_Height = 720;

		public static int width
		{
			get { return s_Width; }
		}

		public static int height
		{
			get { return s_Height; }
		}

		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}

	/// <summary>Values for Screen.sleepTimeout.</summary>
	public sealed class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}
}
