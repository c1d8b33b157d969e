// Stand-in for UnityEngine's Object: the base of every engine object, with Unity's "destroyed equals null" rule (written from the game's calls).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        static int nextInstanceId = 1;

        readonly int instanceId;
        string objectName;
        internal bool destroyed;
        internal bool dying;

        public Object()
        {
            instanceId = nextInstanceId++;
        }

        /// <summary>
        /// A destroyed object still returns and takes its name here, whereas Unity throws a
        /// MissingReferenceException when a destroyed object is accessed.
        /// </summary>
        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public override string ToString()
        {
            return (name ?? "") + " (" + GetType().FullName + ")";
        }

        public override bool Equals(object other)
        {
            Object o = other as Object;
            if (o == null && other != null)
                return false;
            return this == o;
        }

        public override int GetHashCode()
        {
            return instanceId;
        }

        // A destroyed object compares equal to null, as in Unity.
        static bool IsAlive(Object o)
        {
            return !ReferenceEquals(o, null) && !o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aliveA = IsAlive(a);
            bool aliveB = IsAlive(b);
            if (!aliveA || !aliveB)
                return aliveA == aliveB;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return IsAlive(o);
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        // Marks the object for destruction at the end of the frame (or after t seconds of game time).
        public static void Destroy(Object obj, float t)
        {
            if (IsAlive(obj))
                Engine.ScheduleDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (IsAlive(obj))
                Engine.DestroyNow(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = Engine.GameObjectOf(target);
            if (go != null)
                go.transform.root.gameObject.keepOnLoad = true;
        }

        // A clone placed at position with rotation (in world space).
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object clone = Cloner.Clone(original);
            GameObject go = Engine.GameObjectOf(clone);
            if (go != null)
            {
                go.transform.position = position;
                go.transform.rotation = rotation;
            }
            return clone;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Cloner.Clone(original);
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (Object o in Engine.LiveSceneObjects(type))
                return o;
            return null;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            return new List<Object>(Engine.LiveSceneObjects(type)).ToArray();
        }
    }
}
