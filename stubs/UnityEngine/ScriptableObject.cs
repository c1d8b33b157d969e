// Stand-in for UnityEngine's ScriptableObject: a data asset (the game's table managers), made in code or read from a bundle or resource (written from the game's calls).
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static ScriptableObject CreateInstance(Type type)
        {
            ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
            so.name = "";
            return so;
        }

    }
}
