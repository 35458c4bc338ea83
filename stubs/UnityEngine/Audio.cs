// Part of the stand-in for the Unity engine: audio clips, sources and the listener; no sound is played.
using System;

namespace UnityEngine
{
	/// <summary>A silent clip with a name and a length.</summary>
	public sealed class AudioClip : Object
	{
		private float m_Length;

		/// <summary>The clip's seconds.</summary>
		public float length
		{
			get { return m_Length; }
		}

		/// <summary>A silent clip of lengthSamples / frequency seconds.</summary>
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream)
		{
			AudioClip clip = new AudioClip();
			clip.name = name;
			clip.m_Length = frequency > 0 ? (float)lengthSamples / frequency : 0f;
			return clip;
		}
	}

	/// <summary>How a sound fades with distance; kept, not used.</summary>
	public enum AudioRolloffMode
	{
		Logarithmic,
		Linear,
		Custom
	}

	/// <summary>Playing from Play until its clip's length of game time has passed, or until Stop when it loops.</summary>
	public class AudioSource : Behaviour
	{
		[NonSerialized]
		private bool m_Playing;
		[NonSerialized]
		private double m_StartTime;

		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		public AudioRolloffMode rolloffMode = AudioRolloffMode.Logarithmic;

		public bool isPlaying
		{
			get
			{
				if (!m_Playing || (object)clip == null)
				{
					return false;
				}
				return loop || Time.s_Time < m_StartTime + clip.length - 1e-6;
			}
		}

		public void Play()
		{
			m_Playing = true;
			m_StartTime = Time.s_Time;
		}

		public void Stop()
		{
			m_Playing = false;
		}
	}

	/// <summary>pause holds every sound (there are none to hear here).</summary>
	public class AudioListener : Behaviour
	{
		public static bool pause;
	}
}
