// Part of the Unity engine stand-in (no Unity type of its own): finds a script's message methods by name,
// on the most derived type first, private ones included (cached), and calls them. As in Unity, an
// exception thrown by a message is logged (Debug.LogException) and does not stop the caller.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Messages
	{
		private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		private static readonly Dictionary<(Type, string), MethodInfo[]> s_cache = new Dictionary<(Type, string), MethodInfo[]>();

		/// <summary>The methods of that name on the most derived type that declares one (0 or 1 parameter).</summary>
		private static MethodInfo[] Find(Type type, string name)
		{
			MethodInfo[] found;
			if (s_cache.TryGetValue((type, name), out found))
			{
				return found;
			}
			found = Array.Empty<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				List<MethodInfo> list = new List<MethodInfo>();
				foreach (MethodInfo m in t.GetMethods(Flags))
				{
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.ContainsGenericParameters)
					{
						list.Add(m);
					}
				}
				if (list.Count > 0)
				{
					found = list.ToArray();
					break;
				}
			}
			s_cache[(type, name)] = found;
			return found;
		}

		/// <summary>Calls a message with no argument; false when the script has no such method.</summary>
		internal static bool Call(MonoBehaviour mb, string name)
		{
			MethodInfo[] methods = Find(mb.GetType(), name);
			if (methods.Length == 0)
			{
				return false;
			}
			Run(mb, methods, null, false);
			return true;
		}

		/// <summary>Calls a message with one argument (a method without parameters is called without it).</summary>
		internal static bool Call(MonoBehaviour mb, string name, object arg)
		{
			MethodInfo[] methods = Find(mb.GetType(), name);
			if (methods.Length == 0)
			{
				return false;
			}
			Run(mb, methods, arg, true);
			return true;
		}

		/// <summary>Calls a method by name and returns its result (a Start that may be a coroutine).</summary>
		internal static object Invoke(MonoBehaviour mb, string name, object arg, bool hasArg)
		{
			MethodInfo[] methods = Find(mb.GetType(), name);
			if (methods.Length == 0)
			{
				return null;
			}
			return Run(mb, methods, arg, hasArg);
		}

		/// <summary>SendMessage: every script on the object (active) that has the method gets it.</summary>
		internal static bool Send(GameObject go, string name, object arg)
		{
			if (!Object.IsAlive(go) || !go.activeInHierarchy)
			{
				return false;
			}
			bool any = false;
			foreach (Component c in go.m_components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.m_destroyed)
				{
					continue;
				}
				MethodInfo[] methods = Find(mb.GetType(), name);
				if (methods.Length > 0)
				{
					any = true;
					Run(mb, methods, arg, arg != null);
				}
			}
			return any;
		}

		private static object Run(MonoBehaviour mb, MethodInfo[] methods, object arg, bool hasArg)
		{
			MethodInfo pick = null;
			foreach (MethodInfo m in methods)
			{
				ParameterInfo[] ps = m.GetParameters();
				if (hasArg && ps.Length == 1 && (arg == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(arg)))
				{
					pick = m;
					break;
				}
				if (ps.Length == 0 && pick == null)
				{
					pick = m;
				}
			}
			if (pick == null)
			{
				if (!hasArg)
				{
					// Unity passes the default value to a one-parameter message sent without one.
					pick = methods[0];
					Type pt = pick.GetParameters()[0].ParameterType;
					arg = pt.IsValueType ? Activator.CreateInstance(pt) : null;
				}
				else
				{
					Debug.LogError("Failed to call function " + methods[0].Name + " of class " + mb.GetType().Name + ": the argument does not match its parameter");
					return null;
				}
			}
			object[] args = pick.GetParameters().Length == 1 ? new object[] { arg } : null;
			try
			{
				return pick.Invoke(mb, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
				return null;
			}
		}
	}
}
