// Part of the UnityEngine stand-in: finds a type by name (full or short) across every loaded assembly, the game's ("Game") first.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class TypeNames
    {
        static readonly Dictionary<string, Type> cache = new Dictionary<string, Type>();

        internal static Type Find(string name)
        {
            Type found;
            if (cache.TryGetValue(name, out found))
                return found;
            List<Assembly> assemblies = new List<Assembly>(AppDomain.CurrentDomain.GetAssemblies());
            try
            {
                // The game and the libraries it uses, loaded or not yet (as Unity has them all loaded).
                Assembly game = Assembly.Load("Game");
                assemblies.Insert(0, game);
                foreach (AssemblyName r in game.GetReferencedAssemblies())
                    assemblies.Add(Assembly.Load(r));
            }
            catch (System.IO.IOException)
            {
            }
            foreach (Assembly a in assemblies)
            {
                found = a.GetType(name, false);
                if (found != null)
                    break;
            }
            if (found == null)
            {
                foreach (Assembly a in assemblies)
                {
                    found = Array.Find(Types(a), t => t.Name == name);
                    if (found != null)
                        break;
                }
            }
            if (found != null)
                cache[name] = found;
            return found;
        }

        static Type[] Types(Assembly a)
        {
            try
            {
                return a.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return Array.FindAll(e.Types, t => t != null);
            }
        }
    }
}
