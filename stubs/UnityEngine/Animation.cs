// Part of the stand-in for the Unity engine: Animation and AnimationClip, which only record what plays.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>A clip known by name; only its length matters here.</summary>
	public sealed class AnimationClip : Object
	{
		private float m_Length;

		/// <summary>Seconds; the host sets it.</summary>
		public float length
		{
			get { return m_Length; }
			set { m_Length = value; }
		}
	}

	/// <summary>Knows its clips by name (those added and its default clip) and records which one plays.</summary>
	public class Animation : Behaviour
	{
		private Dictionary<string, AnimationClip> m_Clips = new Dictionary<string, AnimationClip>();
		[NonSerialized]
		private string m_Playing;

		public AnimationClip clip;

		public bool isPlaying
		{
			get { return m_Playing != null; }
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			m_Clips[newName] = clip;
		}

		/// <summary>Plays the default clip.</summary>
		public bool Play()
		{
			if ((object)clip == null)
			{
				return false;
			}
			m_Playing = clip.name;
			return true;
		}

		public bool Play(string animation)
		{
			if (!Knows(animation))
			{
				Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
				return false;
			}
			m_Playing = animation;
			return true;
		}

		/// <summary>Here a cross-fade switches at once; an unknown name logs a warning.</summary>
		public void CrossFade(string animation)
		{
			Play(animation);
		}

		public bool IsPlaying(string name)
		{
			return m_Playing == name;
		}

		private bool Knows(string name)
		{
			return m_Clips.ContainsKey(name) || ((object)clip != null && clip.name == name);
		}
	}
}
