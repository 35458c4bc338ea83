// Part of the stand-in for the Unity engine: Quaternion, the rotation type.
using System;
using System.Globalization;

namespace UnityEngine
{
	/// <summary>
	/// A rotation. The components are kept as given, even when they are not of unit length.
	/// Euler angles follow Unity: degrees, applied about Z, then X, then Y.
	/// </summary>
	public struct Quaternion
	{
		private const float kEpsilon = 1e-6f;

		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity
		{
			get { return new Quaternion(0f, 0f, 0f, 1f); }
		}

		/// <summary>The rotation as degrees about X, Y and Z, each in 0..360; Euler of them gives it back.</summary>
		public Vector3 eulerAngles
		{
			get
			{
				double qx = x;
				double qy = y;
				double qz = z;
				double qw = w;
				double norm = qx * qx + qy * qy + qz * qz + qw * qw;
				if (norm <= 0.0)
				{
					return Vector3.zero;
				}
				double s = 2.0 / norm;
				double m00 = 1.0 - s * (qy * qy + qz * qz);
				double m02 = s * (qx * qz + qw * qy);
				double m10 = s * (qx * qy + qw * qz);
				double m11 = 1.0 - s * (qx * qx + qz * qz);
				double m12 = s * (qy * qz - qw * qx);
				double m20 = s * (qx * qz - qw * qy);
				double m22 = 1.0 - s * (qx * qx + qy * qy);
				double cosX = Math.Sqrt(m02 * m02 + m22 * m22);
				double angleX = Math.Atan2(-m12, cosX);
				double angleY;
				double angleZ;
				if (cosX > 1e-6)
				{
					angleY = Math.Atan2(m02, m22);
					angleZ = Math.Atan2(m10, m11);
				}
				else
				{
					angleY = Math.Atan2(-m20, m00);
					angleZ = 0.0;
				}
				return new Vector3(ToDegrees360(angleX), ToDegrees360(angleY), ToDegrees360(angleZ));
			}
		}

		private static float ToDegrees360(double radians)
		{
			float degrees = (float)(radians * (180.0 / Math.PI));
			if (degrees <= 0f)
			{
				degrees += 360f;
			}
			if (degrees >= 360f)
			{
				degrees -= 360f;
			}
			return degrees;
		}

		/// <summary>Rotation by z degrees about Z, then x about X, then y about Y.</summary>
		public static Quaternion Euler(float x, float y, float z)
		{
			return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
		}

		public static Quaternion Euler(Vector3 euler)
		{
			return Euler(euler.x, euler.y, euler.z);
		}

		/// <summary>Rotation by angle degrees about axis; identity when the axis has no length.</summary>
		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			float length = axis.magnitude;
			if (length < 1e-6f)
			{
				return identity;
			}
			double half = angle * Mathf.Deg2Rad * 0.5;
			float s = (float)Math.Sin(half) / length;
			return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(half));
		}

		public static Quaternion Inverse(Quaternion rotation)
		{
			return new Quaternion(-rotation.x, -rotation.y, -rotation.z, rotation.w);
		}

		/// <summary>
		/// The rotation that turns +Z to forward and +Y as near to upwards as it can. Identity when
		/// forward is zero; when forward and upwards are parallel, the shortest turn from +Z to forward.
		/// </summary>
		public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
		{
			Vector3 axisZ = forward.normalized;
			if (axisZ == Vector3.zero)
			{
				return identity;
			}
			Vector3 axisX = Vector3.Cross(upwards, axisZ);
			if (axisX.magnitude < 1e-5f)
			{
				return FromForward(axisZ);
			}
			axisX = axisX.normalized;
			Vector3 axisY = Vector3.Cross(axisZ, axisX);
			return FromBasis(axisX, axisY, axisZ);
		}

		public static Quaternion LookRotation(Vector3 forward)
		{
			return LookRotation(forward, Vector3.up);
		}

		private static Quaternion FromForward(Vector3 direction)
		{
			Vector3 axis = Vector3.Cross(Vector3.forward, direction);
			if (axis.magnitude < 1e-6f)
			{
				if (direction.z > 0f)
				{
					return identity;
				}
				return new Quaternion(0f, 1f, 0f, 0f);
			}
			float angle = Mathf.Acos(Mathf.Clamp(direction.z, -1f, 1f)) * Mathf.Rad2Deg;
			return AngleAxis(angle, axis);
		}

		/// <summary>The rotation whose matrix has the given orthonormal columns.</summary>
		private static Quaternion FromBasis(Vector3 axisX, Vector3 axisY, Vector3 axisZ)
		{
			float m00 = axisX.x;
			float m10 = axisX.y;
			float m20 = axisX.z;
			float m01 = axisY.x;
			float m11 = axisY.y;
			float m21 = axisY.z;
			float m02 = axisZ.x;
			float m12 = axisZ.y;
			float m22 = axisZ.z;
			float trace = m00 + m11 + m22;
			Quaternion q;
			if (trace > 0f)
			{
				float s = Mathf.Sqrt(trace + 1f) * 2f;
				q = new Quaternion((m21 - m12) / s, (m02 - m20) / s, (m10 - m01) / s, 0.25f * s);
			}
			else if (m00 > m11 && m00 > m22)
			{
				float s = Mathf.Sqrt(1f + m00 - m11 - m22) * 2f;
				q = new Quaternion(0.25f * s, (m01 + m10) / s, (m02 + m20) / s, (m21 - m12) / s);
			}
			else if (m11 > m22)
			{
				float s = Mathf.Sqrt(1f + m11 - m00 - m22) * 2f;
				q = new Quaternion((m01 + m10) / s, 0.25f * s, (m12 + m21) / s, (m02 - m20) / s);
			}
			else
			{
				float s = Mathf.Sqrt(1f + m22 - m00 - m11) * 2f;
				q = new Quaternion((m02 + m20) / s, (m12 + m21) / s, 0.25f * s, (m10 - m01) / s);
			}
			return Normalized(q);
		}

		private static Quaternion Normalized(Quaternion q)
		{
			float length = Mathf.Sqrt(Dot(q, q));
			if (length < kEpsilon)
			{
				return identity;
			}
			return new Quaternion(q.x / length, q.y / length, q.z / length, q.w / length);
		}

		private static float Dot(Quaternion a, Quaternion b)
		{
			return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
		}

		/// <summary>Turns from a to b the short way round at a steady rate, t clamped to 0..1.</summary>
		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp01(t);
			a = Normalized(a);
			b = Normalized(b);
			float dot = Dot(a, b);
			if (dot < 0f)
			{
				dot = -dot;
				b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
			}
			float weightA;
			float weightB;
			if (dot > 0.9995f)
			{
				weightA = 1f - t;
				weightB = t;
			}
			else
			{
				double angle = Math.Acos(dot);
				double sinAngle = Math.Sin(angle);
				weightA = (float)(Math.Sin((1.0 - t) * angle) / sinAngle);
				weightB = (float)(Math.Sin(t * angle) / sinAngle);
			}
			return Normalized(new Quaternion(
				a.x * weightA + b.x * weightB,
				a.y * weightA + b.y * weightB,
				a.z * weightA + b.z * weightB,
				a.w * weightA + b.w * weightB));
		}

		/// <summary>The angle in degrees, 0..180, needed to turn from a to b.</summary>
		public static float Angle(Quaternion a, Quaternion b)
		{
			float dot = Mathf.Min(Mathf.Abs(Dot(a, b)), 1f);
			if (dot > 1f - kEpsilon)
			{
				return 0f;
			}
			return Mathf.Acos(dot) * 2f * Mathf.Rad2Deg;
		}

		/// <summary>The rotation rhs followed by the rotation lhs.</summary>
		public static Quaternion operator *(Quaternion lhs, Quaternion rhs)
		{
			return new Quaternion(
				lhs.w * rhs.x + lhs.x * rhs.w + lhs.y * rhs.z - lhs.z * rhs.y,
				lhs.w * rhs.y + lhs.y * rhs.w + lhs.z * rhs.x - lhs.x * rhs.z,
				lhs.w * rhs.z + lhs.z * rhs.w + lhs.x * rhs.y - lhs.y * rhs.x,
				lhs.w * rhs.w - lhs.x * rhs.x - lhs.y * rhs.y - lhs.z * rhs.z);
		}

		/// <summary>Rotates the point by the rotation (through its matrix, without normalising it first).</summary>
		public static Vector3 operator *(Quaternion rotation, Vector3 point)
		{
			float x2 = rotation.x * 2f;
			float y2 = rotation.y * 2f;
			float z2 = rotation.z * 2f;
			float xx = rotation.x * x2;
			float yy = rotation.y * y2;
			float zz = rotation.z * z2;
			float xy = rotation.x * y2;
			float xz = rotation.x * z2;
			float yz = rotation.y * z2;
			float wx = rotation.w * x2;
			float wy = rotation.w * y2;
			float wz = rotation.w * z2;
			return new Vector3(
				(1f - (yy + zz)) * point.x + (xy - wz) * point.y + (xz + wy) * point.z,
				(xy + wz) * point.x + (1f - (xx + zz)) * point.y + (yz - wx) * point.z,
				(xz - wy) * point.x + (yz + wx) * point.y + (1f - (xx + yy)) * point.z);
		}

		/// <summary>True when the rotations are the same up to float error (a dot product above 1 - 1e-6).</summary>
		public static bool operator ==(Quaternion lhs, Quaternion rhs)
		{
			return Dot(lhs, rhs) > 1f - kEpsilon;
		}

		public static bool operator !=(Quaternion lhs, Quaternion rhs)
		{
			return !(lhs == rhs);
		}

		public override bool Equals(object other)
		{
			if (!(other is Quaternion))
			{
				return false;
			}
			Quaternion q = (Quaternion)other;
			return x.Equals(q.x) && y.Equals(q.y) && z.Equals(q.z) && w.Equals(q.w);
		}

		public override int GetHashCode()
		{
			return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2) ^ (w.GetHashCode() >> 1);
		}

		public override string ToString()
		{
			return String.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w);
		}
	}
}
