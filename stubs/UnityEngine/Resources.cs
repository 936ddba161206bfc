// Stands in for the Unity engine: loading from the Resources folders. A prefab (or any object) is
// what the host registered under its path; a text asset is read from the folder Resources beside
// the program (PATH.txt, .json or .bytes); art that nothing registered is a blank object of the
// asked type; a prefab that nothing registered is null, as a missing path is in Unity.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();

        /// <summary>The stand-in's own, for the host and the tests: makes the asset loadable
        /// under the path (without extension, relative to a Resources folder). A game object
        /// becomes a prefab: it leaves the scene.</summary>
        public static void Register(string path, Object asset)
        {
            registered[path] = asset;
            if (asset is GameObject prefab)
            {
                Engine.MakeAsset(prefab);
            }
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (registered.TryGetValue(path, out Object asset) && asset != null && systemTypeInstance.IsInstanceOfType(asset))
            {
                return asset;
            }
            if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
            {
                foreach (string extension in new[] { ".txt", ".json", ".bytes" })
                {
                    string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + extension);
                    if (File.Exists(file))
                    {
                        return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
                    }
                }
            }
            if (systemTypeInstance == typeof(Object) || systemTypeInstance == typeof(GameObject) || typeof(Component).IsAssignableFrom(systemTypeInstance)
                || systemTypeInstance == typeof(TextAsset) || systemTypeInstance.IsAbstract)
            {
                return null;
            }
            var blank = (Object)Activator.CreateInstance(systemTypeInstance, true);
            blank.name = Path.GetFileName(path);
            return blank;
        }

        /// <summary>The registered assets of the type in the folder at the path.</summary>
        public static T[] LoadAll<T>(string path) where T : Object
        {
            var found = new List<T>();
            foreach (KeyValuePair<string, Object> pair in registered)
            {
                if (pair.Key.StartsWith(path + "/", StringComparison.Ordinal) && pair.Value is T t && t != null)
                {
                    found.Add(t);
                }
            }
            return found.ToArray();
        }
    }

    public class TextAsset : Object
    {
        readonly byte[] data;

        public TextAsset(string text) : this(Encoding.UTF8.GetBytes(text))
        {
        }

        internal TextAsset(byte[] data)
        {
            this.data = data;
        }

        public string text => Encoding.UTF8.GetString(data).TrimStart('\uFEFF');

        public byte[] bytes => data;
    }

    public class ScriptableObject : Object
    {
    }
}
