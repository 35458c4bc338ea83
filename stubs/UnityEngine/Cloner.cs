// Part of the stand-in for the Unity engine: Instantiate's copy of a hierarchy and of its serialised fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Copies a GameObject hierarchy with its components. A script's fields are copied as Unity
	/// serialises them: public or [SerializeField], not static, readonly or [NonSerialized], of a
	/// serialisable kind; references into the copied hierarchy point to the copies and
	/// [Serializable] classes are copied deeply. Other fields keep what the copy's constructor gave.
	/// </summary>
	internal static class Cloner
	{
		private const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static Object Clone(Object original, bool placed, Vector3 position, Quaternion rotation)
		{
			if (!Object.Alive(original))
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject source = original as GameObject;
			if ((object)source == null && original is Component)
			{
				source = ((Component)original).gameObject;
			}
			if ((object)source == null)
			{
				// Any other Object throws here, while Unity's Instantiate also copies objects that
				// are neither, such as materials and ScriptableObjects.
				throw new ArgumentException("Instantiate copies only GameObjects and components");
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<Component> sources = new List<Component>();
			List<MonoBehaviour> outer = Engine.s_Collecting;
			List<MonoBehaviour> created = new List<MonoBehaviour>();
			Engine.s_Collecting = created;
			GameObject copy;
			try
			{
				copy = CopyTree(source, map, sources);
				copy.name = source.name + "(Clone)";
				copy.transform.m_LocalPosition = placed ? position : source.transform.position;
				copy.transform.rotation = placed ? rotation : source.transform.rotation;
				foreach (Component component in sources)
				{
					CopyFields(component, map[component], component.GetType(), map);
				}
			}
			finally
			{
				Engine.s_Collecting = outer;
			}
			foreach (MonoBehaviour behaviour in created)
			{
				if (outer != null)
				{
					outer.Add(behaviour);
				}
				else
				{
					Engine.AwakeOrDefer(behaviour);
				}
			}
			return map[original];
		}

		private static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map, List<Component> sources)
		{
			GameObject copy = new GameObject(source.name);
			copy.m_Tag = source.m_Tag;
			copy.layer = source.layer;
			copy.m_ActiveSelf = source.m_ActiveSelf;
			copy.transform.m_LocalPosition = source.transform.m_LocalPosition;
			copy.transform.m_LocalRotation = source.transform.m_LocalRotation;
			copy.transform.m_LocalScale = source.transform.m_LocalScale;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component component in source.m_Components)
			{
				if (component is Transform)
				{
					continue;
				}
				Component made = copy.Attach(component.GetType());
				map[component] = made;
				sources.Add(component);
				Engine.ComponentAdded(made);
			}
			foreach (Transform child in source.transform.m_Children)
			{
				GameObject childCopy = CopyTree(child.gameObject, map, sources);
				childCopy.transform.SetParent(copy.transform, false);
			}
			return copy;
		}

		/// <summary>
		/// Copies the fields declared from type up: the engine's own fields plainly (arrays and
		/// lists as new ones), a script's as Unity serialises them.
		/// </summary>
		private static void CopyFields(object source, object target, Type type, Dictionary<Object, Object> map)
		{
			for (Type t = type; t != null && t != typeof(object) && t != typeof(Component); t = t.BaseType)
			{
				if (t == typeof(MonoBehaviour))
				{
					continue;
				}
				bool engine = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo field in t.GetFields(Declared))
				{
					if (field.IsInitOnly || field.IsDefined(typeof(NonSerializedAttribute), false))
					{
						continue;
					}
					object value = field.GetValue(source);
					if (engine)
					{
						field.SetValue(target, CopyPlain(value));
					}
					else if (IsSerialized(field))
					{
						field.SetValue(target, CopyValue(field.FieldType, value, map));
					}
				}
			}
		}

		private static object CopyPlain(object value)
		{
			if (value is Array)
			{
				return ((Array)value).Clone();
			}
			if (value is IList || value is IDictionary)
			{
				return Activator.CreateInstance(value.GetType(), value);
			}
			return value;
		}

		private static bool IsSerialized(FieldInfo field)
		{
			if (!field.IsPublic && !field.IsDefined(typeof(SerializeField), false))
			{
				return false;
			}
			Type type = field.FieldType;
			if (type.IsArray)
			{
				return type.GetArrayRank() == 1 && IsSerializable(type.GetElementType());
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				return IsSerializable(type.GetGenericArguments()[0]);
			}
			return IsSerializable(type);
		}

		/// <summary>Primitives, enums, strings, the engine's structs, engine objects and [Serializable] classes of the game.</summary>
		private static bool IsSerializable(Type type)
		{
			if (type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type))
			{
				return true;
			}
			if (type.IsValueType)
			{
				return type.Assembly == typeof(Object).Assembly;
			}
			return type.IsClass && type.IsDefined(typeof(SerializableAttribute), false)
				&& type.Assembly != typeof(object).Assembly && type.Assembly != typeof(Object).Assembly;
		}

		private static object CopyValue(Type type, object value, Dictionary<Object, Object> map)
		{
			// A null field stays null in the copy; Unity's serialiser turns a null serialised
			// array or list into an empty one and a null [Serializable] class into a new instance.
			if (value == null)
			{
				return null;
			}
			if (type.IsArray)
			{
				Array array = (Array)value;
				Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
				{
					copy.SetValue(CopyElement(array.GetValue(i), map), i);
				}
				return copy;
			}
			if (value is IList && type.IsGenericType)
			{
				IList list = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value)
				{
					list.Add(CopyElement(item, map));
				}
				return list;
			}
			return CopyElement(value, map);
		}

		private static object CopyElement(object value, Dictionary<Object, Object> map)
		{
			if (value == null || value is string || value.GetType().IsValueType)
			{
				return value;
			}
			if (value is Object)
			{
				Object copy;
				return map.TryGetValue((Object)value, out copy) ? copy : value;
			}
			object instance = Activator.CreateInstance(value.GetType(), true);
			CopyFields(value, instance, value.GetType(), map);
			return instance;
		}
	}
}
