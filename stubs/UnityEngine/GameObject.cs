// Stand-in for UnityEngine's GameObject: a node of the scene tree holding components, with activation, lookup and messages (written from the game's calls).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene;
        internal bool keepOnLoad;
        internal bool active = true;
        Transform ownTransform;
        string ownTag = "Untagged";

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, true)
        {
        }

        public GameObject(string name, params Type[] components) : this(name, true)
        {
            foreach (Type t in components)
                AddComponent(t);
        }

        // An asset object (inScene false) lives outside the scene: it gets no messages and no lookups find it.
        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            this.inScene = inScene;
            ownTransform = new Transform();
            ownTransform.owner = this;
            components.Add(ownTransform);
            if (inScene)
                Engine.Register(this);
        }

        public Transform transform
        {
            get { return ownTransform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        // Unity's shortcuts to the object's component of each kind (null when it has none).
        public Renderer renderer
        {
            get { return GetComponent<Renderer>(); }
        }

        public Animation animation
        {
            get { return GetComponent<Animation>(); }
        }

        public AudioSource audio
        {
            get { return GetComponent<AudioSource>(); }
        }

        /// <summary>
        /// Any int is stored as the layer here, whereas Unity accepts only 0 to 31 and logs an
        /// error for other values.
        /// </summary>
        public int layer { get; set; }

        public bool isStatic { get; set; }

        /// <summary>
        /// Any string is stored and returned as the tag here, whereas Unity throws a UnityException
        /// when the tag is not defined in the project's tag list.
        /// </summary>
        public string tag
        {
            get { return ownTag; }
            set { ownTag = value; }
        }

        /// <summary>
        /// This only compares strings, whereas Unity logs an error when the tag passed in is not
        /// defined.
        /// </summary>
        public bool CompareTag(string tag)
        {
            return ownTag == tag;
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (!active)
                    return false;
                Transform p = ownTransform.parent;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (active == value)
                return;
            active = value;
            Engine.Sync(this, true);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            Component c = AttachComponent(componentType, true);
            Engine.Sync(this, false);
            return c;
        }

        // Unity 4's add by class name: the component type of that name in the loaded assemblies (null when none, as Unity logs and returns).
        public Component AddComponent(string className)
        {
            Type t = TypeNames.Find(className);
            if (t == null || !typeof(Component).IsAssignableFrom(t))
            {
                Debug.LogError("AddComponent: no component class named " + className);
                return null;
            }
            return AddComponent(t);
        }

        // Creates and attaches a component without running its messages (used while building or cloning),
        // with the components its RequireComponent attributes name first when asked.
        internal Component AttachComponent(Type componentType, bool withRequired)
        {
            if (componentType == typeof(Transform))
                return ownTransform;
            foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (withRequired && !r.m_Type0.IsAbstract && GetComponent(r.m_Type0) == null)
                    AttachComponent(r.m_Type0, true);
            }
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.owner = this;
            components.Add(c);
            if (inScene)
                Engine.Register(c);
            return c;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (!c.destroyed && type.IsInstanceOfType(c))
                    return c;
            }
            return null;
        }

        public T GetComponent<T>()
        {
            object c = GetComponent(typeof(T));
            return c == null ? default(T) : (T)c;
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            Collect(this, typeof(T), false, true, found);
            return found.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            List<T> found = new List<T>();
            Collect(this, typeof(T), true, false, found);
            return found.Count > 0 ? found[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> found = new List<T>();
            Collect(this, typeof(T), true, includeInactive, found);
            return found.ToArray();
        }

        // Depth-first over the object (and its children when deep), skipping inactive objects unless asked.
        static void Collect<T>(GameObject go, Type type, bool deep, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !go.activeInHierarchy)
                return;
            foreach (Component c in go.components)
            {
                if (!c.destroyed && type.IsInstanceOfType(c))
                    found.Add((T)(object)c);
            }
            if (!deep)
                return;
            foreach (Transform child in go.ownTransform.children)
                Collect(child.gameObject, type, true, includeInactive, found);
        }

        public void SendMessage(string methodName, object value)
        {
            SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!Messages.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                string path = name.TrimStart('/');
                int cut = path.IndexOf('/');
                string rootName = path.Substring(0, cut);
                foreach (GameObject go in Engine.SceneObjects())
                {
                    if (go.ownTransform.parent == null && go.name == rootName && go.activeInHierarchy)
                    {
                        Transform t = go.ownTransform.Find(path.Substring(cut + 1));
                        if (t != null && t.gameObject.activeInHierarchy)
                            return t.gameObject;
                    }
                }
                return null;
            }
            foreach (GameObject go in Engine.SceneObjects())
            {
                if (go.name == name && go.activeInHierarchy)
                    return go;
            }
            return null;
        }
    }
}
