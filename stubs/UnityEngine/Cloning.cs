// Stands in for the Unity engine: the copying that Instantiate does. A script's fields are copied
// as Unity serializes them (public or [SerializeField], of a type Unity can serialize); the
// engine's own components copy all their state. A reference to an object inside the copied
// hierarchy becomes a reference to its copy; arrays, lists and serializable classes are copied.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloning
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        internal static GameObject CreateCopies(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name);
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.activeSelf = source.activeSelf;
            copy.dontDestroyOnLoad = false;
            if (source.transform.GetType() != typeof(Transform))
            {
                copy.ReplaceTransform((Transform)Activator.CreateInstance(source.transform.GetType(), true));
            }
            map[source] = copy;
            foreach (Component c in source.components)
            {
                if (c is Transform)
                {
                    map[c] = copy.transform;
                    continue;
                }
                var component = (Component)Activator.CreateInstance(c.GetType(), true);
                component.gameObject = copy;
                copy.components.Add(component);
                map[c] = component;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = CreateCopies(child.gameObject, map);
                childCopy.transform.parentTransform = copy.transform;
                copy.transform.children.Add(childCopy.transform);
            }
            return copy;
        }

        internal static void CopyComponent(Component source, Component copy, Dictionary<Object, Object> map)
        {
            if (source is Transform t)
            {
                var ct = (Transform)copy;
                ct.localPosition = t.localPosition;
                ct.localRotation = t.localRotation;
                ct.localScale = t.localScale;
                CopyFields(source, copy, source.GetType(), typeof(Transform), map);
                return;
            }
            CopyFields(source, copy, source.GetType(), typeof(Component), map);
            if (source is Behaviour b)
            {
                ((Behaviour)copy).enabled = b.enabled;
            }
        }

        internal static void CopyFields(object source, object copy, Type type, Type stop, Dictionary<Object, Object> map)
        {
            for (Type t = type; t != null && t != stop && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    if (engine || IsSerialized(f))
                    {
                        f.SetValue(copy, Map(f.GetValue(source), map, 0));
                    }
                }
            }
        }

        static bool IsSerialized(FieldInfo f)
        {
            return !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false)
                && (f.IsPublic || f.IsDefined(typeof(SerializeFieldAttribute), false))
                && IsSerializable(f.FieldType);
        }

        static bool IsSerializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
            {
                return true;
            }
            // Arrays of arrays and lists of lists count as serializable here, whereas Unity's
            // serializer skips such nested containers.
            if (t.IsArray)
            {
                return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType());
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                return IsSerializable(t.GetGenericArguments()[0]);
            }
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract || t.IsGenericType
                || (t.Namespace != null && t.Namespace.StartsWith("System")))
            {
                return false;
            }
            return t.IsDefined(typeof(SerializableAttribute), false) || t.Assembly == typeof(Object).Assembly;
        }

        static object Map(object value, Dictionary<Object, Object> map, int depth)
        {
            switch (value)
            {
                // Null stays null here, whereas Unity fills a null field of a serializable class
                // with a new instance when it serializes it.
                case null:
                    return null;
                case Object o:
                    return map.TryGetValue(o, out Object mapped) ? mapped : o;
                case string _:
                case Delegate _:
                    return value;
                case Array array:
                    var arrayCopy = (Array)array.Clone();
                    for (int i = 0; i < arrayCopy.Length; i++)
                    {
                        arrayCopy.SetValue(Map(array.GetValue(i), map, depth + 1), i);
                    }
                    return arrayCopy;
            }
            Type type = value.GetType();
            // Structs come back as they are, so object references inside them are not mapped to
            // their copies, whereas Unity remaps references stored in serialized structs.
            if (type.IsValueType || depth > 8)
            {
                return value;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                {
                    list.Add(Map(item, map, depth + 1));
                }
                return list;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Dictionary<,>))
            {
                var dictionary = (IDictionary)Activator.CreateInstance(type);
                foreach (DictionaryEntry entry in (IDictionary)value)
                {
                    dictionary[entry.Key] = Map(entry.Value, map, depth + 1);
                }
                return dictionary;
            }
            if (!IsSerializable(type))
            {
                return value;
            }
            // The clone keeps the runtime type of the value. Without [SerializeReference], Unity
            // stores the field's declared type, so a derived instance comes back as the base
            // class.
            object copy = memberwiseClone.Invoke(value, null);
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    f.SetValue(copy, Map(f.GetValue(value), map, depth + 1));
                }
            }
            return copy;
        }
    }
}
