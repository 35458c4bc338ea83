// Part of the stand-in for the Unity engine: finding and calling the messages that scripts declare by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// A message is the method of that name on the most derived class that declares one with fitting
	/// parameters, whatever its access; so a subclass's own Awake hides its base's.
	/// </summary>
	internal static class Messages
	{
		private const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		private static Dictionary<Type, Dictionary<string, MethodInfo>> s_Cache = new Dictionary<Type, Dictionary<string, MethodInfo>>();

		/// <summary>
		/// Without an argument, a method with no parameters; with one (argType null for a null value),
		/// a method taking it, or else one with no parameters.
		/// </summary>
		internal static MethodInfo Find(Type type, string name, Type argType, bool hasArg)
		{
			string key = hasArg ? name + ":" + (argType == null ? "null" : argType.FullName) : name;
			Dictionary<string, MethodInfo> methods;
			if (!s_Cache.TryGetValue(type, out methods))
			{
				methods = new Dictionary<string, MethodInfo>();
				s_Cache[type] = methods;
			}
			MethodInfo found;
			if (methods.TryGetValue(key, out found))
			{
				return found;
			}
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
			{
				MethodInfo withArg = null;
				MethodInfo withoutArg = null;
				foreach (MethodInfo method in t.GetMethods(Declared))
				{
					if (method.Name != name || method.IsGenericMethodDefinition)
					{
						continue;
					}
					ParameterInfo[] parameters = method.GetParameters();
					if (parameters.Length == 0)
					{
						withoutArg = method;
					}
					else if (hasArg && parameters.Length == 1 && Accepts(parameters[0].ParameterType, argType))
					{
						withArg = method;
					}
				}
				found = withArg != null ? withArg : withoutArg;
			}
			methods[key] = found;
			return found;
		}

		private static bool Accepts(Type parameterType, Type argType)
		{
			if (argType == null)
			{
				return !parameterType.IsValueType;
			}
			return parameterType.IsAssignableFrom(argType);
		}

		/// <summary>
		/// Calls the method; an exception it throws is logged as an error and goes no further. A
		/// message that returns an IEnumerator (IEnumerator Start ...) runs as a coroutine.
		/// </summary>
		internal static void Invoke(MonoBehaviour target, MethodInfo method, object arg)
		{
			object[] args = method.GetParameters().Length == 0 ? null : new object[] { arg };
			object result;
			try
			{
				result = method.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				LogException(e.InnerException);
				return;
			}
			if (result is IEnumerator)
			{
				target.StartCoroutine((IEnumerator)result);
			}
		}

		internal static void Send(MonoBehaviour target, string name)
		{
			MethodInfo method = Find(target.GetType(), name, null, false);
			if (method != null)
			{
				Invoke(target, method, null);
			}
		}

		/// <summary>
		/// Sends to every script of an active object, switched off or not (collision, trigger and
		/// mouse messages); argType null sends no argument.
		/// </summary>
		internal static void SendToObject(GameObject go, string name, object arg, Type argType)
		{
			if (!Object.Alive(go) || !go.IsActiveInHierarchy())
			{
				return;
			}
			foreach (Component component in go.m_Components.ToArray())
			{
				MonoBehaviour behaviour = component as MonoBehaviour;
				if (Object.Alive(behaviour) && go.IsActiveInHierarchy())
				{
					MethodInfo method = Find(behaviour.GetType(), name, argType, argType != null);
					if (method != null)
					{
						Invoke(behaviour, method, arg);
					}
				}
			}
		}

		/// <summary>Logs "Type: message (at Class.Method in File.cs:line)", naming the innermost script frame.</summary>
		internal static void LogException(Exception e)
		{
			string text = e.GetType().Name + ": " + e.Message;
			StackFrame[] frames = new StackTrace(e, true).GetFrames();
			foreach (StackFrame frame in frames)
			{
				MethodBase method = frame.GetMethod();
				if (method == null || method.DeclaringType == null)
				{
					continue;
				}
				Type type = method.DeclaringType;
				string assembly = type.Assembly.GetName().Name;
				if (type.Assembly == typeof(Messages).Assembly || type.Assembly == typeof(object).Assembly || assembly.StartsWith("System"))
				{
					continue;
				}
				string methodName = method.Name;
				if (type.Name.StartsWith("<") && type.DeclaringType != null)
				{
					methodName = type.Name.Substring(1, type.Name.IndexOf('>') - 1);
					type = type.DeclaringType;
				}
				text += " (at " + type.FullName + "." + methodName;
				if (frame.GetFileName() != null)
				{
					text += " in " + Path.GetFileName(frame.GetFileName()) + ":" + frame.GetFileLineNumber();
				}
				text += ")";
				break;
			}
			Debug.LogError(text);
		}
	}
}
