// Part of the stand-in for the Unity engine: Transform, position, rotation, scale and the hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Local position, rotation and scale relative to the parent; the world values go through the
	/// parent chain (world = parent.TransformPoint(local)). Enumerating it gives the children in order.
	/// </summary>
	public class Transform : Component, IEnumerable
	{
		internal Vector3 m_LocalPosition = Vector3.zero;
		internal Quaternion m_LocalRotation = Quaternion.identity;
		internal Vector3 m_LocalScale = Vector3.one;
		internal Transform m_Parent;
		internal List<Transform> m_Children = new List<Transform>();

		public Vector3 localPosition
		{
			get { return m_LocalPosition; }
			set { m_LocalPosition = value; }
		}

		/// <summary>Normalised when set, as Unity does.</summary>
		public Quaternion localRotation
		{
			get { return m_LocalRotation; }
			set { m_LocalRotation = Normalize(value); }
		}

		public Vector3 localScale
		{
			get { return m_LocalScale; }
			set { m_LocalScale = value; }
		}

		public Vector3 position
		{
			get { return (object)m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
			set { m_LocalPosition = (object)m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return (object)m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
			set { localRotation = (object)m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * Normalize(value); }
		}

		/// <summary>The world scale, ignoring the skew that rotated parents with uneven scale give.</summary>
		public Vector3 lossyScale
		{
			get { return (object)m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale); }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		/// <summary>Setting it turns the transform as Quaternion.LookRotation(value) does.</summary>
		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
			set { rotation = Quaternion.LookRotation(value); }
		}

		public Vector3 right
		{
			get { return rotation * Vector3.right; }
		}

		public Vector3 up
		{
			get { return rotation * Vector3.up; }
		}

		/// <summary>Setting it keeps the world position, rotation and scale; null makes a root.</summary>
		public Transform parent
		{
			get { return m_Parent; }
			set { SetParent(value, true); }
		}

		internal void SetParent(Transform newParent, bool keepWorld)
		{
			if (ReferenceEquals(newParent, m_Parent))
			{
				return;
			}
			for (Transform t = newParent; (object)t != null; t = t.m_Parent)
			{
				if (ReferenceEquals(t, this))
				{
					Debug.LogError("Cannot make " + name + " a child of itself");
					return;
				}
			}
			Vector3 worldPosition = position;
			Quaternion worldRotation = rotation;
			Vector3 worldScale = lossyScale;
			if ((object)m_Parent != null)
			{
				m_Parent.m_Children.Remove(this);
			}
			m_Parent = newParent;
			if ((object)newParent != null)
			{
				newParent.m_Children.Add(this);
			}
			if (keepWorld)
			{
				position = worldPosition;
				rotation = worldRotation;
				m_LocalScale = (object)newParent == null ? worldScale : Divide(worldScale, newParent.lossyScale);
			}
		}

		public Transform root
		{
			get
			{
				Transform t = this;
				while ((object)t.m_Parent != null)
				{
					t = t.m_Parent;
				}
				return t;
			}
		}

		public IEnumerator GetEnumerator()
		{
			return m_Children.ToArray().GetEnumerator();
		}

		/// <summary>A descendant by a path of names, one direct child per step: "a/b".</summary>
		public Transform Find(string name)
		{
			Transform current = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform child in current.m_Children)
				{
					if (child.name == part)
					{
						next = child;
						break;
					}
				}
				if ((object)next == null)
				{
					return null;
				}
				current = next;
			}
			return current;
		}

		public Transform FindChild(string name)
		{
			return Find(name);
		}

		/// <summary>Turns by Euler angles in local space.</summary>
		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			localRotation = m_LocalRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
		}

		public void Rotate(Vector3 eulerAngles)
		{
			Rotate(eulerAngles.x, eulerAngles.y, eulerAngles.z);
		}

		/// <summary>Turns by angle degrees about the world axis through point, moving and turning the transform.</summary>
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion turn = Quaternion.AngleAxis(angle, axis);
			position = point + turn * (position - point);
			rotation = turn * rotation;
		}

		public void LookAt(Transform target)
		{
			LookAt(target.position);
		}

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 direction = worldPosition - position;
			if (direction.sqrMagnitude > 0f)
			{
				rotation = Quaternion.LookRotation(direction, Vector3.up);
			}
		}

		/// <summary>Moves by the translation in local axes (rotation * translation), without scale.</summary>
		public void Translate(Vector3 translation)
		{
			position = position + rotation * translation;
		}

		public Vector3 TransformPoint(Vector3 position)
		{
			Vector3 inParent = m_LocalPosition + m_LocalRotation * Vector3.Scale(m_LocalScale, position);
			return (object)m_Parent == null ? inParent : m_Parent.TransformPoint(inParent);
		}

		public Vector3 InverseTransformPoint(Vector3 position)
		{
			Vector3 inParent = (object)m_Parent == null ? position : m_Parent.InverseTransformPoint(position);
			return Divide(Quaternion.Inverse(m_LocalRotation) * (inParent - m_LocalPosition), m_LocalScale);
		}

		public Vector3 TransformDirection(Vector3 direction)
		{
			return rotation * direction;
		}

		private static Vector3 Divide(Vector3 v, Vector3 by)
		{
			return new Vector3(by.x == 0f ? 0f : v.x / by.x, by.y == 0f ? 0f : v.y / by.y, by.z == 0f ? 0f : v.z / by.z);
		}

		private static Quaternion Normalize(Quaternion q)
		{
			float length = Mathf.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			if (length < 1e-6f)
			{
				return Quaternion.identity;
			}
			return new Quaternion(q.x / length, q.y / length, q.z / length, q.w / length);
		}
	}
}
