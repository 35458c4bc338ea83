// Part of the stand-in for the Unity engine: materials, shaders, textures and text assets, as data.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>A shader, its colour (white at first) and its textures by property name.</summary>
	public class Material : Object
	{
		private Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();

		[NonSerialized]
		internal Renderer m_Owner;

		public Shader shader;
		public Color color = Color.white;

		public Material(Shader shader)
		{
			this.shader = shader;
		}

		public Material(Material source)
		{
			name = source.name;
			shader = source.shader;
			color = source.color;
			m_Textures = new Dictionary<string, Texture>(source.m_Textures);
		}

		/// <summary>The texture "_MainTex".</summary>
		public Texture mainTexture
		{
			get { return GetTexture("_MainTex"); }
			set { SetTexture("_MainTex", value); }
		}

		public void SetTexture(string propertyName, Texture texture)
		{
			m_Textures[propertyName] = texture;
		}

		public Texture GetTexture(string propertyName)
		{
			Texture texture;
			m_Textures.TryGetValue(propertyName, out texture);
			return texture;
		}
	}

	/// <summary>A shader known by name only.</summary>
	public class Shader : Object
	{
		internal static Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();

		/// <summary>The shader of that name; any name is found.</summary>
		public static Shader Find(string name)
		{
			Shader shader;
			if (!s_Shaders.TryGetValue(name, out shader))
			{
				shader = new Shader();
				shader.name = name;
				s_Shaders[name] = shader;
			}
			return shader;
		}
	}

	/// <summary>An image's name and size.</summary>
	public class Texture : Object
	{
		internal int m_Width;
		internal int m_Height;

		public int width
		{
			get { return m_Width; }
		}

		public int height
		{
			get { return m_Height; }
		}
	}

	/// <summary>Pixel formats; every texture here keeps float colours clamped to 0..1.</summary>
	public enum TextureFormat
	{
		Alpha8 = 1,
		RGB24 = 3,
		RGBA32 = 4,
		ARGB32 = 5
	}

	/// <summary>A pixel array, clear at first, bottom row first.</summary>
	public class Texture2D : Texture
	{
		private Color[] m_Pixels;

		public Texture2D(int width, int height)
		{
			m_Width = width;
			m_Height = height;
			m_Pixels = new Color[width * height];
		}

		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height)
		{
		}

		/// <summary>Each channel is clamped to 0..1, as an ARGB32 texture stores it; a pixel outside the texture is ignored.</summary>
		public void SetPixel(int x, int y, Color color)
		{
			if (x < 0 || y < 0 || x >= m_Width || y >= m_Height)
			{
				return;
			}
			m_Pixels[y * m_Width + x] = new Color(Mathf.Clamp01(color.r), Mathf.Clamp01(color.g), Mathf.Clamp01(color.b), Mathf.Clamp01(color.a));
		}

		/// <summary>Coordinates outside the texture are clamped to its edge.</summary>
		public Color GetPixel(int x, int y)
		{
			if (m_Pixels.Length == 0)
			{
				return Color.clear;
			}
			x = Mathf.Clamp(x, 0, m_Width - 1);
			y = Mathf.Clamp(y, 0, m_Height - 1);
			return m_Pixels[y * m_Width + x];
		}

		public void Apply()
		{
		}
	}

	/// <summary>A text file's contents.</summary>
	public class TextAsset : Object
	{
		private string m_Text;

		public TextAsset(string text)
		{
			m_Text = text;
		}

		public string text
		{
			get { return m_Text; }
		}
	}
}
