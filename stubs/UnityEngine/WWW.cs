// Part of the stand-in for the Unity engine: WWW (local files only, no network), AssetBundle and Handheld.
using System;
using System.IO;

namespace UnityEngine
{
	/// <summary>
	/// LoadFromCacheOrDownload reads a "file://" URL or a plain path at once; any file is a bundle.
	/// A missing file or another scheme gives an error. A coroutine yielding it resumes next frame.
	/// </summary>
	public sealed class WWW
	{
		private string m_Error;
		private AssetBundle m_AssetBundle;

		private WWW()
		{
		}

		public static WWW LoadFromCacheOrDownload(string url, int version)
		{
			WWW www = new WWW();
			string path = url;
			if (url.StartsWith("file://"))
			{
				path = url.Substring("file://".Length);
			}
			else if (url.Contains("://"))
			{
				www.m_Error = "Couldn't resolve host name: no network for " + url;
				return www;
			}
			if (!File.Exists(path))
			{
				www.m_Error = "Couldn't open file " + path;
				return www;
			}
			www.m_AssetBundle = new AssetBundle();
			www.m_AssetBundle.name = Path.GetFileName(path);
			return www;
		}

		/// <summary>Null when the load succeeded.</summary>
		public string error
		{
			get { return m_Error; }
		}

		public bool isDone
		{
			get { return true; }
		}

		public float progress
		{
			get { return 1f; }
		}

		/// <summary>Null on error.</summary>
		public AssetBundle assetBundle
		{
			get { return m_AssetBundle; }
		}
	}

	/// <summary>A loaded bundle; the placeholder bundles are empty.</summary>
	public sealed class AssetBundle : Object
	{
		/// <summary>The placeholder bundles hold nothing.</summary>
		public Object[] LoadAll()
		{
			return new Object[0];
		}
	}

	/// <summary>How a full-screen movie may be controlled.</summary>
	public enum FullScreenMovieControlMode
	{
		Full,
		Minimal,
		CancelOnInput,
		Hidden
	}

	/// <summary>Phone features: only the full-screen movie.</summary>
	public sealed class Handheld
	{
		/// <summary>Says which movie would play and returns at once.</summary>
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
		{
			Debug.Log("Playing movie " + path);
			return true;
		}
	}
}
