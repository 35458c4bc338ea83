// Part of the stand-in for the Unity engine: MonoBehaviour, the base of scripts, and its coroutines.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The base of scripts. The engine calls their messages by name (Awake, Start, Update ...),
	/// whatever the method's access.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken;
		internal bool m_Started;

		/// <summary>Runs the routine up to its first yield now; the engine resumes it in later frames.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null)
			{
				Debug.LogError("StartCoroutine: the routine is null");
				return null;
			}
			if (!gameObject.IsActiveInHierarchy())
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine coroutine = new Coroutine(this, routine);
			Engine.StartCoroutine(coroutine);
			return coroutine;
		}

		/// <summary>Starts the coroutine method of that name (any access, no parameters).</summary>
		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo method = Messages.Find(GetType(), methodName, null, false);
			if (method == null || !typeof(IEnumerator).IsAssignableFrom(method.ReturnType))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return StartCoroutine((IEnumerator)method.Invoke(this, null));
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	/// <summary>The base of what a coroutine may yield to wait.</summary>
	public class YieldInstruction
	{
	}

	/// <summary>A running coroutine; yielding it waits until it has finished.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal IEnumerator m_Routine;
		internal object m_Wait;
		internal int m_WaitFrame;
		internal int m_WaitFixedStep;
		internal double m_WaitUntil;
		internal bool m_Finished;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			m_Owner = owner;
			m_Routine = routine;
		}
	}

	/// <summary>Waits the seconds of scaled game time, so a time scale of 0 holds it.</summary>
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;

		public WaitForSeconds(float seconds)
		{
			m_Seconds = seconds;
		}
	}

	/// <summary>Waits until after the next physics step.</summary>
	public sealed class WaitForFixedUpdate : YieldInstruction
	{
	}
}
