// Part of the stand-in for the Unity engine: the attributes that scripts put on their classes and fields.
using System;

namespace UnityEngine
{
	/// <summary>Hides a field from the inspector; it is still copied by Instantiate.</summary>
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}

	/// <summary>Lets a script run in the editor; no effect here.</summary>
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute
	{
	}

	/// <summary>A private field that Instantiate copies like a public one.</summary>
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	/// <summary>AddComponent of the class adds a component of this type first when the object has none.</summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;

		public RequireComponent(Type requiredComponent)
		{
			m_Type0 = requiredComponent;
		}
	}
}
