// Part of the stand-in for the Unity engine: Vector2, the 2D vector and its conversions to and from Vector3.
using System;
using System.Globalization;

namespace UnityEngine
{
	/// <summary>
	/// A 2D vector: screen and touch positions, sizes and texture coordinates.
	/// </summary>
	public struct Vector2
	{
		private const float kEpsilon = 1e-5f;

		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero
		{
			get { return new Vector2(0f, 0f); }
		}

		public static Vector2 one
		{
			get { return new Vector2(1f, 1f); }
		}

		public float sqrMagnitude
		{
			get { return x * x + y * y; }
		}

		public float magnitude
		{
			get { return Mathf.Sqrt(x * x + y * y); }
		}

		/// <summary>This vector with length 1, or zero when it is too short to have a direction.</summary>
		public Vector2 normalized
		{
			get
			{
				float length = magnitude;
				if (length > kEpsilon)
				{
					return this / length;
				}
				return zero;
			}
		}

		public static float Distance(Vector2 a, Vector2 b)
		{
			return (a - b).magnitude;
		}

		public static Vector2 operator +(Vector2 a, Vector2 b)
		{
			return new Vector2(a.x + b.x, a.y + b.y);
		}

		public static Vector2 operator -(Vector2 a, Vector2 b)
		{
			return new Vector2(a.x - b.x, a.y - b.y);
		}

		public static Vector2 operator -(Vector2 a)
		{
			return new Vector2(-a.x, -a.y);
		}

		public static Vector2 operator *(Vector2 a, float d)
		{
			return new Vector2(a.x * d, a.y * d);
		}

		public static Vector2 operator *(float d, Vector2 a)
		{
			return new Vector2(a.x * d, a.y * d);
		}

		public static Vector2 operator /(Vector2 a, float d)
		{
			return new Vector2(a.x / d, a.y / d);
		}

		/// <summary>True when the vectors are closer than 1e-5 to each other.</summary>
		public static bool operator ==(Vector2 lhs, Vector2 rhs)
		{
			return (lhs - rhs).sqrMagnitude < kEpsilon * kEpsilon;
		}

		public static bool operator !=(Vector2 lhs, Vector2 rhs)
		{
			return !(lhs == rhs);
		}

		public static implicit operator Vector2(Vector3 v)
		{
			return new Vector2(v.x, v.y);
		}

		public static implicit operator Vector3(Vector2 v)
		{
			return new Vector3(v.x, v.y, 0f);
		}

		public override bool Equals(object other)
		{
			if (!(other is Vector2))
			{
				return false;
			}
			Vector2 v = (Vector2)other;
			return x.Equals(v.x) && y.Equals(v.y);
		}

		public override int GetHashCode()
		{
			return x.GetHashCode() ^ (y.GetHashCode() << 2);
		}

		public override string ToString()
		{
			return String.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", x, y);
		}
	}
}
