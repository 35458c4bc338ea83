// Part of the stand-in for the Unity engine: Component and Behaviour.
using System;

namespace UnityEngine
{
	/// <summary>
	/// A part of a GameObject; its members reach the GameObject and the other components there.
	/// </summary>
	public class Component : Object
	{
		internal GameObject m_GameObject;

		public GameObject gameObject
		{
			get { return m_GameObject; }
		}

		public Transform transform
		{
			get { return m_GameObject.transform; }
		}

		public override string name
		{
			get { return (object)m_GameObject == null ? base.name : m_GameObject.name; }
			set { m_GameObject.name = value; }
		}

		public string tag
		{
			get { return m_GameObject.tag; }
			set { m_GameObject.tag = value; }
		}

		public Renderer renderer
		{
			get { return m_GameObject.renderer; }
		}

		public Rigidbody rigidbody
		{
			get { return m_GameObject.rigidbody; }
		}

		public AudioSource audio
		{
			get { return m_GameObject.audio; }
		}

		public Animation animation
		{
			get { return m_GameObject.animation; }
		}

		public Component GetComponent(Type type)
		{
			return m_GameObject.GetComponent(type);
		}

		public T GetComponent<T>() where T : Component
		{
			return m_GameObject.GetComponent<T>();
		}

		public Component GetComponent(string type)
		{
			return m_GameObject.GetComponent(type);
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			return m_GameObject.GetComponentInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			return m_GameObject.GetComponentsInChildren<T>();
		}

		public bool CompareTag(string tag)
		{
			return m_GameObject.CompareTag(tag);
		}

		public void SendMessage(string methodName, object value)
		{
			m_GameObject.SendMessage(methodName, value);
		}
	}

	/// <summary>
	/// A component that can be switched off; a switched-off script gets no Start, Update,
	/// FixedUpdate, LateUpdate or OnGUI.
	/// </summary>
	public class Behaviour : Component
	{
		private bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set { m_Enabled = value; }
		}
	}
}
