// Stand-in for UnityEngine's Component: a part attached to a GameObject, with the lookups the game calls on it (written from the game's calls).

namespace UnityEngine
{
    /// <summary>
    /// Forwards each component lookup, tag and name to the GameObject held in owner; the shortcuts,
    /// tag and GetComponent calls use owner directly, while name falls back to the Object's own
    /// name and transform gives null when there is no owner.
    /// </summary>
    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject
        {
            get { return owner; }
        }

        public Transform transform
        {
            get { return owner == null ? null : owner.transform; }
        }

        // Unity's shortcuts to the object's component of each kind (null when it has none).
        public Renderer renderer
        {
            get { return owner.GetComponent<Renderer>(); }
        }

        public Collider collider
        {
            get { return owner.GetComponent<Collider>(); }
        }

        public Camera camera
        {
            get { return owner.GetComponent<Camera>(); }
        }

        public ParticleSystem particleSystem
        {
            get { return owner.GetComponent<ParticleSystem>(); }
        }

        public Animation animation
        {
            get { return owner.GetComponent<Animation>(); }
        }

        public override string name
        {
            get { return owner == null ? base.name : owner.name; }
            set
            {
                if (owner == null)
                    base.name = value;
                else
                    owner.name = value;
            }
        }

        public string tag
        {
            get { return owner.tag; }
            set { owner.tag = value; }
        }

        public T GetComponent<T>()
        {
            return owner.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return owner.GetComponents<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return owner.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return owner.GetComponentsInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return owner.GetComponentsInChildren<T>(includeInactive);
        }

    }
}
