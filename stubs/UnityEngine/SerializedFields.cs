// Part of the UnityEngine stand-in: Unity's serialized-field rules, shared by view files, bundles, Resources assets and Instantiate.
// A field is serialized when it is an instance field, public or [SerializeField], not [NonSerialized], not readonly,
// and of a serializable type (primitive, enum, string, engine Object, engine struct, [Serializable] own class or
// struct, or a one-level array / List<T> of those). Engine built-in components keep all their fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    internal static class SerializedFields
    {
        /// <summary>
        /// Nesting stops at seven levels here, where Unity's serializer allows ten before it stops
        /// with a depth warning, so Copy gives null and FillDefaults leaves null three levels
        /// sooner than Unity would.
        /// </summary>
        const int MaxDepth = 7;
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static readonly Dictionary<Type, FieldInfo[]> cache = new Dictionary<Type, FieldInfo[]>();
        static readonly Type[] engineBases =
        {
            typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour),
            typeof(GameObject), typeof(Transform), typeof(ScriptableObject)
        };

        // The fields Unity would serialize (or, for engine built-ins, keep) on the type and its bases.
        internal static FieldInfo[] Of(Type type)
        {
            FieldInfo[] fields;
            if (cache.TryGetValue(type, out fields))
                return fields;
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && Array.IndexOf(engineBases, t) < 0; t = t.BaseType)
            {
                bool builtIn = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(Declared))
                {
                    if (builtIn ? !f.IsInitOnly : IsSerialized(f))
                        list.Add(f);
                }
            }
            fields = list.ToArray();
            cache[type] = fields;
            return fields;
        }

        static bool IsSerialized(FieldInfo f)
        {
            if (f.IsInitOnly || f.IsLiteral || (f.Attributes & FieldAttributes.NotSerialized) != 0)
                return false;
            if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false))
                return false;
            return IsSerializableType(f.FieldType, true);
        }

        static bool IsSerializableType(Type t, bool allowCollection)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string))
                return true;
            if (typeof(Object).IsAssignableFrom(t))
                return true;
            Type element = ElementType(t);
            if (element != null)
                return allowCollection && IsSerializableType(element, false);
            if (t.Namespace != null && t.Namespace.StartsWith("System"))
                return false;
            if (t.IsValueType)
                return t.Assembly == typeof(Object).Assembly || IsMarkedSerializable(t);
            return IsMarkedSerializable(t) && !t.IsAbstract && !t.IsGenericType && !typeof(Delegate).IsAssignableFrom(t);
        }

        static bool IsMarkedSerializable(Type t)
        {
            return (t.Attributes & TypeAttributes.Serializable) != 0;
        }

        // The element type of T[] or List<T>, else null.
        static Type ElementType(Type t)
        {
            if (t.IsArray)
                return t.GetArrayRank() == 1 ? t.GetElementType() : null;
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                return t.GetGenericArguments()[0];
            return null;
        }

        internal static object CreateInstance(Type t)
        {
            if (t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                return Activator.CreateInstance(t, true);
            return RuntimeHelpers.GetUninitializedObject(t);
        }

        // Copies the serialized fields, with engine object references passed through remap (Instantiate).
        internal static void CopyFields(object from, object to, Func<Object, Object> remap, int depth)
        {
            foreach (FieldInfo f in Of(from.GetType()))
                f.SetValue(to, Copy(f.GetValue(from), remap, depth));
        }

        static object Copy(object value, Func<Object, Object> remap, int depth)
        {
            if (value == null)
                return null;
            Object o = value as Object;
            if (o != null)
                return remap(o);
            Type t = value.GetType();
            if (t.IsPrimitive || t.IsEnum || value is string)
                return value;
            Array array = value as Array;
            if (array != null)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                    copy.SetValue(Copy(array.GetValue(i), remap, depth), i);
                return copy;
            }
            if (ElementType(t) != null)
            {
                IList list = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)value)
                    list.Add(Copy(item, remap, depth));
                return list;
            }
            if (t.Assembly == typeof(Object).Assembly || !IsSerializableType(t, false))
                return value;
            if (depth >= MaxDepth)
                return null;
            object nested = t.IsValueType ? value : CreateInstance(t);
            CopyFields(value, nested, remap, depth + 1);
            return nested;
        }

        // Sets the fields (and public settable properties) named in a JSON object on the target;
        // engine object references are strings handed to resolve.
        internal static void Apply(object target, JObject fields, Func<string, Type, Object> resolve)
        {
            Type type = target.GetType();
            foreach (JProperty p in fields.Properties())
            {
                FieldInfo field = FindField(type, p.Name);
                if (field != null)
                {
                    field.SetValue(target, Convert(p.Value, field.FieldType, resolve));
                    continue;
                }
                // A JSON name that matches no field may still set a public writable property, and
                // names also match ignoring case (FindField tries an exact match first), whereas
                // Unity's deserializer matches serialized field names exactly and never sets
                // properties.
                PropertyInfo property = type.GetProperty(p.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.IgnoreCase);
                if (property != null && property.CanWrite)
                    property.SetValue(target, Convert(p.Value, property.PropertyType, resolve));
                else
                    Debug.LogWarning("No serialized field '" + p.Name + "' on " + type.Name);
            }
        }

        static FieldInfo FindField(Type type, string name)
        {
            FieldInfo[] fields = Of(type);
            foreach (FieldInfo f in fields)
            {
                if (f.Name == name)
                    return f;
            }
            foreach (FieldInfo f in fields)
            {
                if (string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase))
                    return f;
            }
            return null;
        }

        // Converts a JSON value to a field type: numbers, strings, bools, enums (name or number), engine
        // structs as arrays of their fields in order ([x,y,z], [r,g,b,a]), arrays and lists, nested objects,
        // and engine object references through resolve.
        internal static object Convert(JToken token, Type type, Func<string, Type, Object> resolve)
        {
            if (token == null || token.Type == JTokenType.Null)
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (typeof(Object).IsAssignableFrom(type))
                return token.Type == JTokenType.String ? resolve((string)token, type) : null;
            if (type.IsEnum)
            {
                if (token.Type == JTokenType.String)
                    return Enum.Parse(type, (string)token, true);
                return Enum.ToObject(type, token.Value<long>());
            }
            if (type == typeof(string))
                return token.Type == JTokenType.String ? (string)token : token.ToString();
            if (type.IsPrimitive)
                return token.ToObject(type);
            Type element = ElementType(type);
            JArray items = token as JArray;
            if (element != null && items != null)
            {
                if (type.IsArray)
                {
                    Array array = Array.CreateInstance(element, items.Count);
                    for (int i = 0; i < items.Count; i++)
                        array.SetValue(Convert(items[i], element, resolve), i);
                    return array;
                }
                IList list = (IList)Activator.CreateInstance(type);
                foreach (JToken item in items)
                    list.Add(Convert(item, element, resolve));
                return list;
            }
            if (items != null && type.IsValueType)
            {
                object boxed = Activator.CreateInstance(type);
                FieldInfo[] fields = type.GetFields(BindingFlags.Instance | BindingFlags.Public);
                for (int i = 0; i < fields.Length && i < items.Count; i++)
                    fields[i].SetValue(boxed, Convert(items[i], fields[i].FieldType, resolve));
                return boxed;
            }
            JObject obj = token as JObject;
            if (obj != null)
            {
                object instance = CreateInstance(type);
                Apply(instance, obj, resolve);
                FillDefaults(instance, 1);
                return instance;
            }
            return token.ToObject(type);
        }

        // As Unity's deserializer leaves them: serialized arrays and lists empty, strings "", nested
        // serializable objects made, never null.
        internal static void FillDefaults(object target, int depth)
        {
            foreach (FieldInfo f in Of(target.GetType()))
            {
                Type t = f.FieldType;
                if (f.DeclaringType.Assembly == typeof(Object).Assembly || f.GetValue(target) != null || typeof(Object).IsAssignableFrom(t))
                    continue;
                if (t == typeof(string))
                    f.SetValue(target, "");
                else if (t.IsArray)
                    f.SetValue(target, Array.CreateInstance(t.GetElementType(), 0));
                else if (ElementType(t) != null)
                    f.SetValue(target, Activator.CreateInstance(t));
                else if (!t.IsValueType && depth < MaxDepth)
                {
                    object nested = CreateInstance(t);
                    FillDefaults(nested, depth + 1);
                    f.SetValue(target, nested);
                }
            }
        }
    }
}
