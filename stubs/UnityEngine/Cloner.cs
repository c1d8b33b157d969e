// Part of the UnityEngine stand-in: Instantiate's copy of a GameObject tree (or of a single asset object).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class Cloner
    {
        // Copies the whole tree of the original's GameObject: names, activity, placement, the
        // behaviours' enabled state and the components' serialized fields, with references into the source tree pointed at the copy.
        // The copy enters the scene at the root, then gets Awake/OnEnable.
        internal static Object Clone(Object original)
        {
            if (!original)
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = Engine.GameObjectOf(original);
            if (source == null)
            {
                Object single = (Object)SerializedFields.CreateInstance(original.GetType());
                SerializedFields.CopyFields(original, single, o => o, 0);
                single.name = original.name + "(Clone)";
                return single;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            List<Component> sources = new List<Component>();
            GameObject root = CopyTree(source, null, map, sources);
            root.name = source.name + "(Clone)";
            Func<Object, Object> remap = o =>
            {
                Object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : o;
            };
            foreach (Component c in sources)
                SerializedFields.CopyFields(c, map[c], remap, 0);
            foreach (Transform t in root.transform.SelfAndDescendants())
            {
                GameObject go = t.gameObject;
                go.inScene = true;
                Engine.Register(go);
                foreach (Component c in go.components)
                    Engine.Register(c);
            }
            Engine.Sync(root, true);
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map, List<Component> sources)
        {
            GameObject go = new GameObject(source.name, false);
            go.active = source.activeSelf;
            go.layer = source.layer;
            go.tag = source.tag;
            go.isStatic = source.isStatic;
            Transform t = go.transform;
            t.localPosition = source.transform.localPosition;
            t.localRotation = source.transform.localRotation;
            t.localScale = source.transform.localScale;
            if (parent != null)
                t.AttachTo(parent);
            map[source] = go;
            map[source.transform] = t;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed)
                    continue;
                Component copy = go.AttachComponent(c.GetType(), false);
                // A behaviour keeps its enabled state (set off in a view or scene, it stays off).
                if (c is Behaviour)
                    ((Behaviour)copy).enabled = ((Behaviour)c).enabled;
                map[c] = copy;
                sources.Add(c);
            }
            foreach (Transform child in source.transform.children)
                CopyTree(child.gameObject, t, map, sources);
            return go;
        }
    }
}
