// Part of the UnityEngine stand-in: finds and calls message methods (Awake, Update, SendMessage targets...) by name at any access level, cached per type.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        static readonly Dictionary<Type, Dictionary<string, MethodInfo>> cache = new Dictionary<Type, Dictionary<string, MethodInfo>>();

        // The most derived method of that name on the type or its bases, public or not.
        internal static MethodInfo Find(Type type, string name)
        {
            Dictionary<string, MethodInfo> methods;
            if (!cache.TryGetValue(type, out methods))
            {
                methods = new Dictionary<string, MethodInfo>();
                cache[type] = methods;
            }
            MethodInfo found;
            if (methods.TryGetValue(name, out found))
                return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition)
                    {
                        found = m;
                        if (m.GetParameters().Length == 0)
                            break;
                    }
                }
            }
            methods[name] = found;
            return found;
        }

        // Calls the message on one behaviour; an exception is logged, as Unity does, and the caller goes on.
        internal static object Call(MonoBehaviour target, string name, object argument)
        {
            MethodInfo m = Find(target.GetType(), name);
            if (m == null)
                return null;
            return Invoke(target, m, argument);
        }

        internal static object Invoke(MonoBehaviour target, MethodInfo m, object argument)
        {
            try
            {
                object[] args = m.GetParameters().Length == 0 ? null : new object[] { argument };
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        // Sends a message to every behaviour of an active object; true when one had the method.
        internal static bool Send(GameObject go, string name, object argument)
        {
            if (!go.activeInHierarchy)
                return false;
            bool received = false;
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.destroyed)
                    continue;
                MethodInfo m = Find(mb.GetType(), name);
                if (m == null)
                    continue;
                received = true;
                object result = Invoke(mb, m, argument);
                System.Collections.IEnumerator routine = result as System.Collections.IEnumerator;
                if (routine != null)
                    mb.StartCoroutine(routine);
            }
            return received;
        }
    }
}
