// Stand-in for UnityEngine's script attributes (SerializeField, HideInInspector, Range, RequireComponent, AddComponentMenu, ExecuteInEditMode) (written from the game's calls).
using System;

namespace UnityEngine
{
    // Marks a non-public field as serialized: view files, bundles and Instantiate read and copy it.
    public sealed class SerializeField : Attribute
    {
    }

    // Inspector-only: the field is still serialized.
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        public readonly float min;
        public readonly float max;

        public RangeAttribute(float min, float max)
        {
            this.min = min;
            this.max = max;
        }
    }

    // AddComponent adds the named component first when the object lacks it.
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type m_Type0;

        public RequireComponent(Type requiredComponent)
        {
            m_Type0 = requiredComponent;
        }
    }

    // Editor menu placement only.
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }

    // Editor-only: the player ignores it.
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }
}
