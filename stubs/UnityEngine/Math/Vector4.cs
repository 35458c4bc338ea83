// Part of the stand-in for the Unity engine: Vector4, the four-component vector (mesh tangents) and its conversions to and from Vector3.
using System;
using System.Globalization;

namespace UnityEngine
{
	/// <summary>
	/// A four-component vector, as mesh tangents are kept.
	/// </summary>
	public struct Vector4
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Vector4(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		/// <summary>Drops w.</summary>
		public static implicit operator Vector3(Vector4 v)
		{
			return new Vector3(v.x, v.y, v.z);
		}

		/// <summary>Sets w to 0.</summary>
		public static implicit operator Vector4(Vector3 v)
		{
			return new Vector4(v.x, v.y, v.z, 0f);
		}

		public override string ToString()
		{
			return String.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w);
		}
	}
}
