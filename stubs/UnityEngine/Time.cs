// Part of the stand-in for the Unity engine: Time, the game clock that the frames advance.
using System;

namespace UnityEngine
{
	/// <summary>Each frame is 0.02 s of game time times timeScale.</summary>
	public sealed class Time
	{
		internal const float FrameTime = 0.02f;

		internal static double s_Time;
		internal static float s_DeltaTime;
		internal static float s_TimeScale = 1f;
		internal static float s_FixedDeltaTime = 0.02f;
		internal static int s_FrameCount;

		internal static void Reset()
		{
			s_Time = 0.0;
			s_DeltaTime = 0f;
			s_TimeScale = 1f;
			s_FixedDeltaTime = 0.02f;
			s_FrameCount = 0;
		}

		public static float time
		{
			get { return (float)s_Time; }
		}

		public static float deltaTime
		{
			get { return s_DeltaTime; }
		}

		public static float timeScale
		{
			get { return s_TimeScale; }
			set { s_TimeScale = value; }
		}

		public static float fixedDeltaTime
		{
			get { return s_FixedDeltaTime; }
			set { s_FixedDeltaTime = value; }
		}
	}
}
