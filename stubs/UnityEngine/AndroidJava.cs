// Stands in for the Unity engine: calls into Java. There is no Java here: the call is logged and
// nothing is returned.
using System;

namespace UnityEngine
{
    public class AndroidJavaClass : IDisposable
    {
        readonly string className;

        public AndroidJavaClass(string className)
        {
            this.className = className;
        }

        public void CallStatic(string methodName, params object[] args)
        {
            var shown = new string[args.Length];
            for (int i = 0; i < args.Length; i++)
            {
                shown[i] = args[i] is Array array ? "[" + string.Join(", ", ToObjects(array)) + "]" : Convert.ToString(args[i]);
            }
            Console.WriteLine("AndroidJavaClass " + className + "." + methodName + "(" + string.Join(", ", shown) + ")");
        }

        static object[] ToObjects(Array array)
        {
            var items = new object[array.Length];
            array.CopyTo(items, 0);
            return items;
        }

        public void Dispose()
        {
        }
    }
}
