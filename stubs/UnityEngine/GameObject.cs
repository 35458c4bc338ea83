// Part of the stand-in for the Unity engine: GameObject, the holder of components.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>An object of a scene (or a prefab): a transform and the components added to it, in order.</summary>
	public sealed class GameObject : Object
	{
		private static Dictionary<string, Type> s_TypesByName = new Dictionary<string, Type>();

		internal List<Component> m_Components = new List<Component>();
		internal bool m_ActiveSelf = true;
		internal bool m_IsPrefab;
		internal bool m_Kept;
		internal string m_Tag = "Untagged";
		private Transform m_Transform;

		public int layer;

		public GameObject(string name)
		{
			this.name = name;
			Engine.AddObject(this);
			m_Transform = (Transform)Attach(typeof(Transform));
		}

		public GameObject() : this("New Game Object")
		{
		}

		public Transform transform
		{
			get { return m_Transform; }
		}

		/// <summary>Throws UnityException when set to a tag the project doesn't define.</summary>
		public string tag
		{
			get { return m_Tag; }
			set
			{
				Engine.CheckTag(value);
				m_Tag = value;
			}
		}

		/// <summary>
		/// The object's own flag. Messages and finds need it and every parent's flag set. Activating
		/// runs the Awakes still owed; deactivating ends the coroutines below.
		/// </summary>
		public bool active
		{
			get { return m_ActiveSelf; }
			set
			{
				if (m_ActiveSelf == value)
				{
					return;
				}
				bool was = IsActiveInHierarchy();
				m_ActiveSelf = value;
				if (was != IsActiveInHierarchy())
				{
					Engine.ActiveChanged(this, value);
				}
			}
		}

		internal bool IsActiveInHierarchy()
		{
			for (Transform t = m_Transform; (object)t != null; t = t.m_Parent)
			{
				if (!t.gameObject.m_ActiveSelf)
				{
					return false;
				}
			}
			return true;
		}

		public Renderer renderer
		{
			get { return GetComponent<Renderer>(); }
		}

		public Rigidbody rigidbody
		{
			get { return GetComponent<Rigidbody>(); }
		}

		public AudioSource audio
		{
			get { return GetComponent<AudioSource>(); }
		}

		public Animation animation
		{
			get { return GetComponent<Animation>(); }
		}

		public bool CompareTag(string tag)
		{
			Engine.CheckTag(tag);
			return m_Tag == tag;
		}

		/// <summary>Adds the components that a RequireComponent attribute names first, when missing.</summary>
		public Component AddComponent(Type componentType)
		{
			if (componentType.IsAbstract || !typeof(Component).IsAssignableFrom(componentType))
			{
				Debug.LogError("AddComponent: " + componentType.Name + " is not a component that can be added");
				return null;
			}
			object[] requirements = componentType.GetCustomAttributes(typeof(RequireComponent), true);
			foreach (RequireComponent requirement in requirements)
			{
				if (GetComponent(requirement.m_Type0) == null)
				{
					AddComponent(requirement.m_Type0);
				}
			}
			Component component = Attach(componentType);
			Engine.ComponentAdded(component);
			return component;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		/// <summary>The component class of that name from any loaded assembly.</summary>
		public Component AddComponent(string className)
		{
			Type type = FindComponentType(className);
			if (type == null)
			{
				Debug.LogError("AddComponent asking for invalid class name '" + className + "'");
				return null;
			}
			return AddComponent(type);
		}

		private static Type FindComponentType(string className)
		{
			Type found;
			if (s_TypesByName.TryGetValue(className, out found))
			{
				return found;
			}
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try
				{
					types = assembly.GetTypes();
				}
				catch (ReflectionTypeLoadException e)
				{
					types = e.Types;
				}
				foreach (Type type in types)
				{
					if (type != null && type.Name == className && typeof(Component).IsAssignableFrom(type))
					{
						s_TypesByName[className] = type;
						return type;
					}
				}
			}
			return null;
		}

		internal Component Attach(Type componentType)
		{
			Component component = (Component)Activator.CreateInstance(componentType, true);
			component.m_GameObject = this;
			m_Components.Add(component);
			return component;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component component in m_Components)
			{
				if (type.IsInstanceOfType(component))
				{
					return component;
				}
			}
			return null;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		/// <summary>The first component whose class has that name.</summary>
		public Component GetComponent(string type)
		{
			foreach (Component component in m_Components)
			{
				if (component.GetType().Name == type)
				{
					return component;
				}
			}
			return null;
		}

		/// <summary>This object first, then its children depth first; active objects only.</summary>
		public T GetComponentInChildren<T>() where T : Component
		{
			List<T> found = new List<T>();
			Collect<T>(this, found, true);
			return found.Count > 0 ? found[0] : null;
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<T> found = new List<T>();
			Collect<T>(this, found, false);
			return found.ToArray();
		}

		private static bool Collect<T>(GameObject go, List<T> found, bool firstOnly) where T : Component
		{
			if (!go.IsActiveInHierarchy())
			{
				return false;
			}
			foreach (Component component in go.m_Components)
			{
				T match = component as T;
				if ((object)match != null)
				{
					found.Add(match);
					if (firstOnly)
					{
						return true;
					}
				}
			}
			foreach (Transform child in go.transform.m_Children)
			{
				if (Collect<T>(child.gameObject, found, firstOnly))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>Calls the method of that name (any access) on each script of the object; an error when none has it.</summary>
		public void SendMessage(string methodName, object value)
		{
			if (!IsActiveInHierarchy())
			{
				return;
			}
			bool received = false;
			foreach (Component component in m_Components.ToArray())
			{
				MonoBehaviour behaviour = component as MonoBehaviour;
				if (Alive(behaviour))
				{
					MethodInfo method = Messages.Find(behaviour.GetType(), methodName, value == null ? null : value.GetType(), true);
					if (method != null)
					{
						received = true;
						Messages.Invoke(behaviour, method, value);
					}
				}
			}
			if (!received)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		/// <summary>The first active scene object of that name, in creation order.</summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.s_Objects)
			{
				if (go.name == name && !go.m_Destroyed && go.IsActiveInHierarchy())
				{
					return go;
				}
			}
			return null;
		}

		public static GameObject FindWithTag(string tag)
		{
			GameObject[] found = FindGameObjectsWithTag(tag);
			return found.Length > 0 ? found[0] : null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return FindWithTag(tag);
		}

		/// <summary>Active scene objects with the tag, in creation order; an undefined tag throws.</summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			Engine.CheckTag(tag);
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in Engine.s_Objects)
			{
				if (go.m_Tag == tag && !go.m_Destroyed && go.IsActiveInHierarchy())
				{
					found.Add(go);
				}
			}
			return found.ToArray();
		}
	}
}
