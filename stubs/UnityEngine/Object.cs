// Stands in for the Unity engine: the base of every engine object, with Unity's null rules,
// Instantiate, Destroy and the finding of objects.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName;
        static int lastInstanceID;
        // As in Unity, the hash code is the object's instance number: sets and dictionaries of
        // objects keep the same order from one run to the next.
        readonly int instanceID = ++lastInstanceID;

        // A component has the name of its game object.
        public string name
        {
            get { return this is Component c && !ReferenceEquals(c.gameObject, null) ? c.gameObject.name : objectName; }
            set
            {
                if (this is Component c && !ReferenceEquals(c.gameObject, null))
                {
                    c.gameObject.name = value;
                }
                else
                {
                    objectName = value;
                }
            }
        }

        // A destroyed object equals null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return o != null;
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && destroyed;
        }

        public override int GetHashCode()
        {
            return instanceID;
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null)
            {
                go.transform.root.gameObject.dontDestroyOnLoad = true;
            }
        }

        /// <summary>Destroys the object at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        /// <summary>Destroys the object at the end of the first frame that ends after t seconds.</summary>
        public static void Destroy(Object obj, float t)
        {
            if (obj != null)
            {
                Engine.Destroys.Add((obj, Time.time + t));
            }
        }

        public static void DestroyImmediate(Object obj)
        {
            Engine.DestroyObject(obj);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Engine.Objects)
            {
                if (go.activeInHierarchy)
                {
                    foreach (Component c in go.components)
                    {
                        if (c is T t)
                        {
                            return t;
                        }
                    }
                }
            }
            return null;
        }

        public static Object Instantiate(Object original)
        {
            return Clone(original, null, null);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Clone(original, null, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Clone(original, parent, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Clone(original, null, (position, rotation));
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return (T)Clone(original, parent, (position, rotation));
        }

        // A copy of a game object (of a component: of its game object) with its children and all
        // their components, named "(Clone)"; references into the original point into the copy.
        // Its scripts wake when all is copied. Other objects (assets) are copied field by field.
        static Object Clone(Object original, Transform parent, (Vector3, Quaternion)? place)
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
                var assetMap = new Dictionary<Object, Object> { [original] = copy };
                Cloning.CopyFields(original, copy, original.GetType(), typeof(Object), assetMap);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            var behaviours = new List<MonoBehaviour>();
            GameObject clone = Cloning.CreateCopies(source, map);
            clone.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component c)
                {
                    Cloning.CopyComponent(c, (Component)pair.Value, map);
                    if (pair.Value is MonoBehaviour b)
                    {
                        behaviours.Add(b);
                    }
                }
            }
            if (parent != null)
            {
                clone.transform.SetParent(parent, false);
            }
            if (place.HasValue)
            {
                clone.transform.SetPositionAndRotation(place.Value.Item1, place.Value.Item2);
            }
            Engine.Build(() =>
            {
                foreach (MonoBehaviour b in behaviours)
                {
                    Engine.Added(b);
                }
            });
            return original is GameObject ? clone : map[original];
        }
    }
}
