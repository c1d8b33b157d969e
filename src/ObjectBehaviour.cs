public class ObjectBehaviour : IObjectBehaviour
{
    /// <summary>
    /// Default is reference identity; subclasses override this for content equality.
    /// </summary>
    public virtual bool IsEqual(ObjectBehaviour rhs)
    {
        // Address comparison by default, inheritate class can override this definition for content comparison
        return this == rhs;
    }

    /// <summary>
    /// Empty hooks named after Unity's lifecycle; subclasses override only the ones they need.
    /// </summary>
    public virtual void Awake()
    {
    }
    public virtual void Start()
    {
    }
    public virtual void OnEnable()
    {
    }
    public virtual void OnDisable()
    {
    }
    public virtual void OnDestroy()
    {
    }
    public virtual void Update()
    {
    }
}
