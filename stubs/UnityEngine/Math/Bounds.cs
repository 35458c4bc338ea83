// Part of the stand-in for the Unity engine: Bounds, the axis-aligned box.
using System;

namespace UnityEngine
{
	/// <summary>
	/// A box aligned with the axes, kept as its centre and half its size.
	/// </summary>
	public struct Bounds
	{
		private Vector3 m_Center;
		private Vector3 m_Extents;

		public Bounds(Vector3 center, Vector3 size)
		{
			m_Center = center;
			m_Extents = size * 0.5f;
		}

		public Vector3 center
		{
			get { return m_Center; }
			set { m_Center = value; }
		}

		public Vector3 size
		{
			get { return m_Extents * 2f; }
			set { m_Extents = value * 0.5f; }
		}

		/// <summary>Setting it keeps max where it is.</summary>
		public Vector3 min
		{
			get { return m_Center - m_Extents; }
			set { SetMinMax(value, max); }
		}

		/// <summary>Setting it keeps min where it is.</summary>
		public Vector3 max
		{
			get { return m_Center + m_Extents; }
			set { SetMinMax(min, value); }
		}

		private void SetMinMax(Vector3 newMin, Vector3 newMax)
		{
			m_Extents = (newMax - newMin) * 0.5f;
			m_Center = newMin + m_Extents;
		}

		/// <summary>True when the point is inside or on the surface.</summary>
		public bool Contains(Vector3 point)
		{
			Vector3 low = min;
			Vector3 high = max;
			return point.x >= low.x && point.x <= high.x
				&& point.y >= low.y && point.y <= high.y
				&& point.z >= low.z && point.z <= high.z;
		}

		/// <summary>Grows the box just enough to hold the point.</summary>
		public void Encapsulate(Vector3 point)
		{
			SetMinMax(Vector3.Min(min, point), Vector3.Max(max, point));
		}

		/// <summary>True when the boxes overlap or touch.</summary>
		public bool Intersects(Bounds bounds)
		{
			Vector3 low = min;
			Vector3 high = max;
			Vector3 otherLow = bounds.min;
			Vector3 otherHigh = bounds.max;
			return low.x <= otherHigh.x && high.x >= otherLow.x
				&& low.y <= otherHigh.y && high.y >= otherLow.y
				&& low.z <= otherHigh.z && high.z >= otherLow.z;
		}

		public override string ToString()
		{
			return String.Format("Center: {0}, Extents: {1}", m_Center, m_Extents);
		}
	}
}
