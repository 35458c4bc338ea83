// Part of the stand-in for the Unity engine: Color, the RGBA colour with components from 0 to 1.
using System;
using System.Globalization;

namespace UnityEngine
{
	/// <summary>
	/// A colour as red, green, blue and alpha, each normally 0..1.
	/// </summary>
	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		/// <summary>An opaque colour (alpha 1).</summary>
		public Color(float r, float g, float b)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = 1f;
		}

		public static Color red
		{
			get { return new Color(1f, 0f, 0f, 1f); }
		}

		public static Color green
		{
			get { return new Color(0f, 1f, 0f, 1f); }
		}

		public static Color blue
		{
			get { return new Color(0f, 0f, 1f, 1f); }
		}

		public static Color white
		{
			get { return new Color(1f, 1f, 1f, 1f); }
		}

		public static Color black
		{
			get { return new Color(0f, 0f, 0f, 1f); }
		}

		/// <summary>Unity's yellow, which is not quite pure: (1, 0.92, 0.016, 1).</summary>
		public static Color yellow
		{
			get { return new Color(1f, 0.921568632f, 0.0156862754f, 1f); }
		}

		public static Color grey
		{
			get { return new Color(0.5f, 0.5f, 0.5f, 1f); }
		}

		public static Color gray
		{
			get { return new Color(0.5f, 0.5f, 0.5f, 1f); }
		}

		/// <summary>Black with alpha 0.</summary>
		public static Color clear
		{
			get { return new Color(0f, 0f, 0f, 0f); }
		}

		/// <summary>Interpolates each component from a to b with t clamped to 0..1.</summary>
		public static Color Lerp(Color a, Color b, float t)
		{
			t = Mathf.Clamp01(t);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}

		public static Color operator *(Color a, float d)
		{
			return new Color(a.r * d, a.g * d, a.b * d, a.a * d);
		}

		public static Color operator +(Color a, Color b)
		{
			return new Color(a.r + b.r, a.g + b.g, a.b + b.b, a.a + b.a);
		}

		public static bool operator ==(Color lhs, Color rhs)
		{
			return lhs.r == rhs.r && lhs.g == rhs.g && lhs.b == rhs.b && lhs.a == rhs.a;
		}

		public static bool operator !=(Color lhs, Color rhs)
		{
			return !(lhs == rhs);
		}

		public override bool Equals(object other)
		{
			if (!(other is Color))
			{
				return false;
			}
			Color c = (Color)other;
			return r.Equals(c.r) && g.Equals(c.g) && b.Equals(c.b) && a.Equals(c.a);
		}

		public override int GetHashCode()
		{
			return r.GetHashCode() ^ (g.GetHashCode() << 2) ^ (b.GetHashCode() >> 2) ^ (a.GetHashCode() >> 1);
		}

		public override string ToString()
		{
			return String.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
		}
	}
}
