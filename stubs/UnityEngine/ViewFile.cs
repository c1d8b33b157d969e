// Part of the UnityEngine stand-in: builds assets from the stand-in's plain JSON formats, for Resources and AssetBundle.
//
// A view file (a prefab: Resources "<path>.prefab.json", or a bundle entry without "type") is one node:
//   { "name": "Window", "active": true, "layer": 5, "tag": "Untagged",
//     "position": [x,y,z], "rotation": [x,y,z] (Euler degrees), "scale": [x,y,z],   (all local, all optional)
//     "components": [ { "type": "UILabel", "fields": { "text": "OK", "target": "Panel/Button" } } ],
//     "children": [ { ...node... } ] }
// Component types are found by full or short name in every loaded assembly. Fields are matched by name
// to serialized fields (public or [SerializeField]) or public settable properties, values converted to
// the field type: numbers, strings, bools, enums (name or number), engine structs as arrays of their
// fields ([x,y,z], [r,g,b,a]), arrays/lists, nested objects. A reference to an engine object is a string:
// a path of child names under the root ("" or "." for the root itself) giving that GameObject, or its
// component of the field's type; or "res:<path>" for another resource.
// Every serialized GameObject or (non-abstract) Component field the file leaves out gets a blank child
// GameObject named after the field carrying that component, its arrays, lists and strings empty as Unity
// deserializes them (one level: blanks get no blank children of their own).
//
// A data asset (Resources "<path>.asset.json", or a bundle entry) is
//   { "type": "SomeManager", "fields": { ...serialized fields by name, lists of row objects... } }
// or a sound, { "type": "AudioClip" } (a blank one: missing art; "fields": { "m_Length": seconds })
// or { "type": "TextAsset", "text": "..." } (a binary one, like a .bytes file: "bytes": "<base64>"); in a bundle, a reference string names another asset of it.
using System;
using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    internal static class ViewFile
    {
        // An asset from a bundle entry or an .asset.json/.prefab.json file; null when its type is unknown.
        internal static Object FromEntry(JObject entry, string name, Func<string, Type, Object> resolve)
        {
            string typeName = (string)entry["type"];
            Object asset;
            if (typeName == null || typeName == "GameObject")
            {
                GameObject view = BuildView(entry);
                view.name = name;
                return view;
            }
            if (typeName == "TextAsset")
            {
                string bytes = (string)entry["bytes"];
                asset = new TextAsset(bytes != null ? Convert.FromBase64String(bytes) : Encoding.UTF8.GetBytes((string)entry["text"] ?? ""));
            }
            else
            {
                Type type = TypeNames.Find(typeName);
                if (type == typeof(AudioClip))
                    asset = new AudioClip();
                else if (type == null || !typeof(ScriptableObject).IsAssignableFrom(type))
                {
                    Debug.LogWarning("Unknown asset type '" + typeName + "' for " + name);
                    return null;
                }
                else
                    asset = ScriptableObject.CreateInstance(type);
                JObject fields = entry["fields"] as JObject;
                if (fields != null)
                    SerializedFields.Apply(asset, fields, resolve);
                SerializedFields.FillDefaults(asset, 0);
            }
            asset.name = name;
            return asset;
        }

        // The GameObject tree of a view, as an asset outside the scene (Instantiate puts copies in it).
        internal static GameObject BuildView(JObject view)
        {
            List<KeyValuePair<Component, JObject>> made = new List<KeyValuePair<Component, JObject>>();
            GameObject root = BuildNode(view, null, made);
            Func<string, Type, Object> resolve = (path, type) => Resolve(root, path, type);
            foreach (KeyValuePair<Component, JObject> p in made)
            {
                if (p.Value != null)
                    SerializedFields.Apply(p.Key, p.Value, resolve);
            }
            foreach (KeyValuePair<Component, JObject> p in made)
            {
                FillBlanks(p.Key, p.Value);
                SerializedFields.FillDefaults(p.Key, 0);
            }
            return root;
        }

        static GameObject BuildNode(JObject node, Transform parent, List<KeyValuePair<Component, JObject>> made)
        {
            GameObject go = new GameObject((string)node["name"] ?? "GameObject", false);
            go.active = node["active"] == null || (bool)node["active"];
            go.layer = node["layer"] == null ? 0 : (int)node["layer"];
            go.tag = (string)node["tag"] ?? "Untagged";
            Transform t = go.transform;
            if (node["position"] != null)
                t.localPosition = (Vector3)SerializedFields.Convert(node["position"], typeof(Vector3), null);
            if (node["rotation"] != null)
                t.localRotation = Quaternion.Euler((Vector3)SerializedFields.Convert(node["rotation"], typeof(Vector3), null));
            if (node["scale"] != null)
                t.localScale = (Vector3)SerializedFields.Convert(node["scale"], typeof(Vector3), null);
            if (parent != null)
                t.AttachTo(parent);
            JArray components = node["components"] as JArray;
            if (components != null)
            {
                foreach (JObject c in components)
                {
                    string typeName = (string)c["type"];
                    Type type = TypeNames.Find(typeName);
                    if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
                    {
                        Debug.LogWarning("Unknown component type '" + typeName + "' in view " + go.name);
                        continue;
                    }
                    Component component = go.AttachComponent(type, true);
                    made.Add(new KeyValuePair<Component, JObject>(component, c["fields"] as JObject));
                }
            }
            JArray children = node["children"] as JArray;
            if (children != null)
            {
                foreach (JObject child in children)
                    BuildNode(child, t, made);
            }
            return go;
        }

        static Object Resolve(GameObject root, string path, Type type)
        {
            if (path.StartsWith("res:"))
                return Pick(Resources.Load(path.Substring(4)), type);
            Transform t = path == "" || path == "." ? root.transform : root.transform.Find(path);
            if (t == null)
            {
                Debug.LogWarning("View " + root.name + " has no child '" + path + "'");
                return null;
            }
            return Pick(t.gameObject, type);
        }

        // The object itself when it fits the type, or the component of that type on its GameObject.
        internal static Object Pick(Object found, Type type)
        {
            if (found == null || type.IsInstanceOfType(found))
                return found;
            GameObject go = Engine.GameObjectOf(found);
            if (go != null && typeof(Component).IsAssignableFrom(type))
                return go.GetComponent(type);
            return null;
        }

        // Missing art is a blank placeholder: each null GameObject/Component field gets a blank child carrying it.
        // A field the view names, even as null (left unassigned in the scene), keeps what the view gives.
        static void FillBlanks(Component c, JObject given)
        {
            foreach (System.Reflection.FieldInfo f in SerializedFields.Of(c.GetType()))
            {
                if (given != null && given[f.Name] != null)
                    continue;
                Type type = f.FieldType;
                bool isObject = type == typeof(GameObject);
                if (!isObject && (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract))
                    continue;
                if (f.GetValue(c) as Object)
                    continue;
                GameObject blank = new GameObject(f.Name, false);
                blank.transform.AttachTo(c.transform);
                Object filler;
                if (isObject)
                    filler = blank;
                else
                {
                    filler = blank.AttachComponent(type, true);
                    SerializedFields.FillDefaults(filler, 0);
                }
                f.SetValue(c, filler);
            }
        }
    }
}
