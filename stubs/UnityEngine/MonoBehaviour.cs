// Stands in for the Unity engine: scripts, with their coroutines and invokes.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // The coroutine starts even when the object is inactive, whereas Unity refuses to
            // start it and logs an error.
            var coroutine = new Coroutine(this, routine);
            Engine.Coroutines.Add(coroutine);
            coroutine.Advance();
            return coroutine;
        }

        /// <summary>Starts the coroutine method of that name; StopCoroutine(name) stops it.</summary>
        public Coroutine StartCoroutine(string methodName)
        {
            if (!(Engine.Send(this, methodName) is IEnumerator routine))
            {
                // A method that is missing or not a coroutine gives null without a word here,
                // whereas Unity logs an error.
                return null;
            }
            Coroutine coroutine = StartCoroutine(routine);
            coroutine.methodName = methodName;
            return coroutine;
        }

        public void StopCoroutine(Coroutine routine)
        {
            routine?.Stop();
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in Engine.Coroutines)
            {
                if (c.owner == this && c.methodName == methodName)
                {
                    c.Stop();
                }
            }
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in Engine.Coroutines)
            {
                if (c.owner == this)
                {
                    c.Stop();
                }
            }
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }

        public void Invoke(string methodName, float time)
        {
            Engine.Invokes.Add(new Engine.Invocation(this, methodName, Time.time + time, -1f));
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.Invokes.Add(new Engine.Invocation(this, methodName, Time.time + time, repeatRate));
        }

        public void CancelInvoke()
        {
            Engine.Invokes.RemoveAll(i => i.owner == this);
        }

        public void CancelInvoke(string methodName)
        {
            Engine.Invokes.RemoveAll(i => i.owner == this && i.method == methodName);
        }
    }
}
