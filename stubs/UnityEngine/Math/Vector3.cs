// Part of the stand-in for the Unity engine: Vector3, the 3D vector for points, directions and scales.
using System;
using System.Globalization;

namespace UnityEngine
{
	/// <summary>
	/// A 3D vector: points, directions and scales.
	/// </summary>
	public struct Vector3
	{
		private const float kEpsilon = 1e-5f;

		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero
		{
			get { return new Vector3(0f, 0f, 0f); }
		}

		public static Vector3 one
		{
			get { return new Vector3(1f, 1f, 1f); }
		}

		public static Vector3 up
		{
			get { return new Vector3(0f, 1f, 0f); }
		}

		public static Vector3 down
		{
			get { return new Vector3(0f, -1f, 0f); }
		}

		public static Vector3 forward
		{
			get { return new Vector3(0f, 0f, 1f); }
		}

		public static Vector3 back
		{
			get { return new Vector3(0f, 0f, -1f); }
		}

		public static Vector3 right
		{
			get { return new Vector3(1f, 0f, 0f); }
		}

		public static Vector3 left
		{
			get { return new Vector3(-1f, 0f, 0f); }
		}

		public float sqrMagnitude
		{
			get { return x * x + y * y + z * z; }
		}

		public float magnitude
		{
			get { return Mathf.Sqrt(x * x + y * y + z * z); }
		}

		/// <summary>This vector with length 1, or zero when it is too short to have a direction.</summary>
		public Vector3 normalized
		{
			get { return Normalize(this); }
		}

		/// <summary>Makes this vector length 1, or zero when it is too short to have a direction.</summary>
		public void Normalize()
		{
			this = Normalize(this);
		}

		public static Vector3 Normalize(Vector3 value)
		{
			float length = value.magnitude;
			if (length > kEpsilon)
			{
				return value / length;
			}
			return zero;
		}

		public static float Dot(Vector3 lhs, Vector3 rhs)
		{
			return lhs.x * rhs.x + lhs.y * rhs.y + lhs.z * rhs.z;
		}

		public static Vector3 Cross(Vector3 lhs, Vector3 rhs)
		{
			return new Vector3(
				lhs.y * rhs.z - lhs.z * rhs.y,
				lhs.z * rhs.x - lhs.x * rhs.z,
				lhs.x * rhs.y - lhs.y * rhs.x);
		}

		/// <summary>Multiplies component by component.</summary>
		public static Vector3 Scale(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		}

		/// <summary>Multiplies this vector component by component by scale.</summary>
		public void Scale(Vector3 scale)
		{
			x *= scale.x;
			y *= scale.y;
			z *= scale.z;
		}

		public static Vector3 Min(Vector3 lhs, Vector3 rhs)
		{
			return new Vector3(Mathf.Min(lhs.x, rhs.x), Mathf.Min(lhs.y, rhs.y), Mathf.Min(lhs.z, rhs.z));
		}

		public static Vector3 Max(Vector3 lhs, Vector3 rhs)
		{
			return new Vector3(Mathf.Max(lhs.x, rhs.x), Mathf.Max(lhs.y, rhs.y), Mathf.Max(lhs.z, rhs.z));
		}

		public static float Distance(Vector3 a, Vector3 b)
		{
			return (a - b).magnitude;
		}

		/// <summary>The angle between the two directions in degrees, 0..180; 0 when either has no length.</summary>
		public static float Angle(Vector3 from, Vector3 to)
		{
			float denominator = Mathf.Sqrt(from.sqrMagnitude * to.sqrMagnitude);
			if (denominator < 1e-15f)
			{
				return 0f;
			}
			float dot = Mathf.Clamp(Dot(from, to) / denominator, -1f, 1f);
			return Mathf.Acos(dot) * Mathf.Rad2Deg;
		}

		/// <summary>Interpolates from a to b with t clamped to 0..1.</summary>
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Clamp01(t);
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}

		/// <summary>
		/// Turns the direction of a towards that of b through the angle between them and changes the
		/// length linearly, t clamped to 0..1. Vectors too short to have a direction are lerped.
		/// </summary>
		public static Vector3 Slerp(Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Clamp01(t);
			float lengthA = a.magnitude;
			float lengthB = b.magnitude;
			if (lengthA <= kEpsilon || lengthB <= kEpsilon)
			{
				return Lerp(a, b, t);
			}
			Vector3 from = a / lengthA;
			Vector3 to = b / lengthB;
			float length = lengthA + (lengthB - lengthA) * t;
			float dot = Mathf.Clamp(Dot(from, to), -1f, 1f);
			if (dot > 0.9999f)
			{
				return Lerp(from, to, t).normalized * length;
			}
			Vector3 side;
			if (dot < -0.9999f)
			{
				side = Cross(from, right);
				if (side.sqrMagnitude < 0.01f)
				{
					side = Cross(from, up);
				}
				side = side.normalized;
			}
			else
			{
				side = (to - from * dot).normalized;
			}
			float angle = Mathf.Acos(dot) * t;
			return (from * Mathf.Cos(angle) + side * Mathf.Sin(angle)) * length;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator -(Vector3 a)
		{
			return new Vector3(-a.x, -a.y, -a.z);
		}

		public static Vector3 operator *(Vector3 a, float d)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public static Vector3 operator *(float d, Vector3 a)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public static Vector3 operator /(Vector3 a, float d)
		{
			return new Vector3(a.x / d, a.y / d, a.z / d);
		}

		/// <summary>True when the points are closer than 1e-5 to each other.</summary>
		public static bool operator ==(Vector3 lhs, Vector3 rhs)
		{
			return (lhs - rhs).sqrMagnitude < kEpsilon * kEpsilon;
		}

		public static bool operator !=(Vector3 lhs, Vector3 rhs)
		{
			return !(lhs == rhs);
		}

		public override bool Equals(object other)
		{
			if (!(other is Vector3))
			{
				return false;
			}
			Vector3 v = (Vector3)other;
			return x.Equals(v.x) && y.Equals(v.y) && z.Equals(v.z);
		}

		public override int GetHashCode()
		{
			return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2);
		}

		public override string ToString()
		{
			return String.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}
}
