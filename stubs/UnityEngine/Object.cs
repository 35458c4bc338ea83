// Part of the stand-in for the Unity engine: Object, the base of everything the engine owns, and UnityException.
using System;

namespace UnityEngine
{
	/// <summary>
	/// The base of engine objects. A destroyed object compares equal to null and converts to false,
	/// as in Unity, though the C# reference stays valid.
	/// </summary>
	public class Object
	{
		private static int s_NextId = 1;

		private string m_Name = "";
		private int m_InstanceId;
		internal bool m_Destroyed;

		public Object()
		{
			m_InstanceId = s_NextId++;
		}

		/// <summary>A component's name is its GameObject's name.</summary>
		public virtual string name
		{
			get { return m_Name; }
			set { m_Name = value; }
		}

		public int GetInstanceID()
		{
			return m_InstanceId;
		}

		/// <summary>A copy of a GameObject with its hierarchy, or of a component's GameObject (returning the copy's matching component).</summary>
		public static Object Instantiate(Object original)
		{
			return Cloner.Clone(original, false, Vector3.zero, Quaternion.identity);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Cloner.Clone(original, true, position, rotation);
		}

		/// <summary>Destroys a GameObject (with its children) or a component at the end of the frame.</summary>
		public static void Destroy(Object obj)
		{
			Engine.DestroyLater(obj);
		}

		public static void DestroyImmediate(Object obj)
		{
			Engine.DestroyNow(obj);
		}

		/// <summary>Keeps the hierarchy of the target's root across scene loads.</summary>
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			Component component = target as Component;
			if (component != null)
			{
				go = component.gameObject;
			}
			if (go != null)
			{
				go.transform.root.gameObject.m_Kept = true;
			}
		}

		internal static bool Alive(Object obj)
		{
			return (object)obj != null && !obj.m_Destroyed;
		}

		public static bool operator ==(Object x, Object y)
		{
			bool xNull = !Alive(x);
			bool yNull = !Alive(y);
			if (xNull || yNull)
			{
				return xNull && yNull;
			}
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y)
		{
			return !(x == y);
		}

		public static implicit operator bool(Object exists)
		{
			return Alive(exists);
		}

		/// <summary>Reference equality, so that lists of objects behave plainly.</summary>
		public override bool Equals(object other)
		{
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode()
		{
			return m_InstanceId;
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}
	}

	/// <summary>Thrown by the engine for misuse, as for a tag the project doesn't define.</summary>
	public class UnityException : Exception
	{
		public UnityException(string message) : base(message)
		{
		}
	}
}
