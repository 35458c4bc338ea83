// Part of the stand-in for the Unity engine: Rect, the 2D rectangle of screen and GUI positions.
using System;
using System.Globalization;

namespace UnityEngine
{
	/// <summary>
	/// A rectangle from (x, y) with a width and a height.
	/// </summary>
	public struct Rect
	{
		private float m_XMin;
		private float m_YMin;
		private float m_Width;
		private float m_Height;

		public Rect(float x, float y, float width, float height)
		{
			m_XMin = x;
			m_YMin = y;
			m_Width = width;
			m_Height = height;
		}

		public float x
		{
			get { return m_XMin; }
			set { m_XMin = value; }
		}

		public float y
		{
			get { return m_YMin; }
			set { m_YMin = value; }
		}

		public float width
		{
			get { return m_Width; }
			set { m_Width = value; }
		}

		public float height
		{
			get { return m_Height; }
			set { m_Height = value; }
		}

		/// <summary>Setting it keeps xMax where it is.</summary>
		public float xMin
		{
			get { return m_XMin; }
			set
			{
				float oldXMax = xMax;
				m_XMin = value;
				m_Width = oldXMax - m_XMin;
			}
		}

		/// <summary>Setting it keeps yMax where it is.</summary>
		public float yMin
		{
			get { return m_YMin; }
			set
			{
				float oldYMax = yMax;
				m_YMin = value;
				m_Height = oldYMax - m_YMin;
			}
		}

		/// <summary>Setting it keeps xMin where it is.</summary>
		public float xMax
		{
			get { return m_Width + m_XMin; }
			set { m_Width = value - m_XMin; }
		}

		/// <summary>Setting it keeps yMin where it is.</summary>
		public float yMax
		{
			get { return m_Height + m_YMin; }
			set { m_Height = value - m_YMin; }
		}

		/// <summary>Setting it moves the rectangle and keeps its size.</summary>
		public Vector2 center
		{
			get { return new Vector2(x + m_Width / 2f, y + m_Height / 2f); }
			set
			{
				m_XMin = value.x - m_Width / 2f;
				m_YMin = value.y - m_Height / 2f;
			}
		}

		public void Set(float x, float y, float width, float height)
		{
			m_XMin = x;
			m_YMin = y;
			m_Width = width;
			m_Height = height;
		}

		/// <summary>True when the point is inside; xMin and yMin count as inside, xMax and yMax do not.</summary>
		public bool Contains(Vector2 point)
		{
			return point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;
		}

		public override string ToString()
		{
			return String.Format(CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height);
		}
	}
}
