// Stands in for the Unity engine: the player loop. It keeps the live objects, sends the messages
// in Unity's order, runs coroutines and invokes, and loads scenes. Its public members are the
// stand-in's own, for the host and the tests: Unity itself has no such class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Seconds of one frame, unscaled.</summary>
        internal const float FrameStep = 0.02f;

        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> Invokes = new List<Invocation>();
        internal static readonly List<(Object target, float at)> Destroys = new List<(Object, float)>();
        static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
        static List<MonoBehaviour> loading;
        static float fixedTime;

        internal sealed class Invocation
        {
            internal readonly MonoBehaviour owner;
            internal readonly string method;
            internal float at;
            internal readonly float repeat;

            internal Invocation(MonoBehaviour owner, string method, float at, float repeat)
            {
                this.owner = owner;
                this.method = method;
                this.at = at;
                this.repeat = repeat;
            }
        }

        /// <summary>Runs one frame: a pending scene load, Start, FixedUpdate, Update, invokes,
        /// coroutines, LateUpdate and the end of the frame.</summary>
        public static void Step()
        {
            SceneManager.LoadPending();
            Time.Advance(FrameStep);
            foreach (MonoBehaviour b in Live())
            {
                if (!b.started && b.isActiveAndEnabled)
                {
                    b.started = true;
                    if (Send(b, "Start") is IEnumerator routine)
                    {
                        b.StartCoroutine(routine);
                    }
                }
            }
            for (fixedTime += Time.deltaTime; fixedTime >= Time.fixedDeltaTime; fixedTime -= Time.fixedDeltaTime)
            {
                SendToStarted("FixedUpdate");
            }
            SendToStarted("Update");
            foreach (Invocation i in Invokes.ToArray())
            {
                if (Time.time >= i.at && i.owner.gameObject.activeInHierarchy && Invokes.Contains(i))
                {
                    if (i.repeat < 0f)
                    {
                        Invokes.Remove(i);
                    }
                    else
                    {
                        i.at += i.repeat;
                    }
                    Send(i.owner, i.method);
                }
            }
            ResumeCoroutines(false);
            SendToStarted("LateUpdate");
            ResumeCoroutines(true);
            AI.NavMeshAgent.MoveAll();
            foreach ((Object target, float at) d in Destroys.ToArray())
            {
                if (Time.time >= d.at)
                {
                    Destroys.Remove(d);
                    DestroyObject(d.target);
                }
            }
        }

        /// <summary>Runs frames for the given unscaled seconds.</summary>
        public static void Run(float seconds)
        {
            for (float t = 0f; t < seconds - FrameStep / 2f; t += FrameStep)
            {
                Step();
            }
        }

        /// <summary>Quits the application: OnApplicationQuit, then PlayerPrefs are written.</summary>
        public static void Quit()
        {
            foreach (MonoBehaviour b in Live())
            {
                if (b.gameObject.activeInHierarchy)
                {
                    Send(b, "OnApplicationQuit");
                }
            }
            // Unlike Unity, quitting here sends no OnDisable or OnDestroy and leaves every object
            // alive.
            PlayerPrefs.Save();
        }

        /// <summary>Destroys every object and forgets the frame state and the unsaved
        /// PlayerPrefs, as a new start of the application would.</summary>
        public static void Reset()
        {
            foreach (GameObject go in Objects.ToArray())
            {
                if (go.transform.parent == null)
                {
                    DestroyNow(go);
                }
            }
            Coroutines.Clear();
            Invokes.Clear();
            Destroys.Clear();
            Time.Reset();
            fixedTime = 0f;
            SceneManager.Reset();
            PlayerPrefs.Reload();
            Random.Reset();
        }

        // A copy, as scripts may add or destroy others while it is walked; destroyed ones have
        // left Behaviours already.
        static List<MonoBehaviour> Live()
        {
            return new List<MonoBehaviour>(Behaviours);
        }

        static void SendToStarted(string message)
        {
            foreach (MonoBehaviour b in Live())
            {
                if (b.started && b.isActiveAndEnabled)
                {
                    Send(b, message);
                }
            }
        }

        static void ResumeCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in Coroutines.ToArray())
            {
                if (!c.done && c.AtEndOfFrame == endOfFrame && c.Ready())
                {
                    c.Advance();
                }
            }
            Coroutines.RemoveAll(c => c.done);
        }

        /// <summary>Calls the script's method of that name, of any access, as Unity does.</summary>
        internal static object Send(MonoBehaviour target, string message)
        {
            return Send(target, message, false, null);
        }

        /// <summary>The same, with the value as the argument when the method takes one.</summary>
        internal static object Send(MonoBehaviour target, string message, object value)
        {
            return Send(target, message, true, value);
        }

        static object Send(MonoBehaviour target, string message, bool withValue, object value)
        {
            var key = (target.GetType(), message, withValue);
            if (!methods.TryGetValue(key, out MethodInfo method))
            {
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                for (Type t = target.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(flags))
                    {
                        if (m.Name == message && m.GetParameters().Length == 1 && withValue)
                        {
                            method = m;
                        }
                    }
                    method = method ?? t.GetMethod(message, flags, null, Type.EmptyTypes, null);
                }
                methods[key] = method;
            }
            try
            {
                return method?.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException);
                return null;
            }
        }

        internal static void Added(MonoBehaviour b)
        {
            Behaviours.Add(b);
            if (loading != null)
            {
                loading.Add(b);
            }
            else if (b.gameObject.activeInHierarchy)
            {
                Wake(b);
            }
        }

        static void Wake(MonoBehaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            if (b.enabled && !b.destroyed)
            {
                Send(b, "OnEnable");
            }
        }

        internal static void EnabledChanged(MonoBehaviour b, bool enabled)
        {
            if (b.awoken)
            {
                Send(b, enabled ? "OnEnable" : "OnDisable");
            }
        }

        internal static void ActiveChanged(GameObject go, bool active)
        {
            // Children that the scripts add now (a spawner's object) wake as they are made.
            Transform[] children = go.transform.children.ToArray();
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour b && (loading == null || !loading.Contains(b)))
                {
                    if (active)
                    {
                        Wake(b);
                        continue;
                    }
                    // Deactivating an object stops its coroutines, disabling a script does not.
                    b.StopAllCoroutines();
                    if (b.awoken && b.enabled)
                    {
                        Send(b, "OnDisable");
                    }
                }
            }
            foreach (Transform child in children)
            {
                if (child.gameObject.activeSelf)
                {
                    ActiveChanged(child.gameObject, active);
                }
            }
        }

        /// <summary>Builds objects with their Awake and OnEnable held back until build returns,
        /// as a scene's objects all have their references before the first Awake.</summary>
        internal static void Build(Action build)
        {
            if (loading != null)
            {
                build();
                return;
            }
            loading = new List<MonoBehaviour>();
            try
            {
                build();
            }
            finally
            {
                List<MonoBehaviour> built = loading;
                loading = null;
                foreach (MonoBehaviour b in built)
                {
                    if (!b.destroyed && b.gameObject.activeInHierarchy)
                    {
                        Wake(b);
                    }
                }
            }
        }

        /// <summary>Takes the hierarchy out of the scene: a prefab gets no messages, is not found
        /// and outlives scene loads. Built during a scene build, it never wakes.</summary>
        internal static void MakeAsset(GameObject go)
        {
            Objects.Remove(go);
            foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>())
            {
                Behaviours.Remove(b);
                loading?.Remove(b);
            }
            foreach (Transform child in go.transform)
            {
                MakeAsset(child.gameObject);
            }
        }

        internal static void DestroyNow(GameObject go)
        {
            if (go.activeInHierarchy)
            {
                go.SetActive(false);
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                DestroyNow(child.gameObject);
            }
            foreach (Component c in go.components)
            {
                if (c is MonoBehaviour b && b.awoken)
                {
                    Send(b, "OnDestroy");
                }
                c.destroyed = true;
            }
            Behaviours.RemoveAll(b => b.gameObject == go);
            Invokes.RemoveAll(i => i.owner.gameObject == go);
            Objects.Remove(go);
            go.transform.parent?.children.Remove(go.transform);
            go.destroyed = true;
        }

        internal static void DestroyObject(Object target)
        {
            if (target == null)
            {
                return;
            }
            switch (target)
            {
                case GameObject go:
                    DestroyNow(go);
                    break;
                // Destroying a Transform is ignored without a word in this stub, whereas Unity
                // also keeps the Transform but logs an error.
                case Transform _:
                    break;
                case Component c:
                    if (c is MonoBehaviour b)
                    {
                        if (b.awoken && b.isActiveAndEnabled)
                        {
                            Send(b, "OnDisable");
                        }
                        if (b.awoken)
                        {
                            Send(b, "OnDestroy");
                        }
                        b.StopAllCoroutines();
                        Behaviours.Remove(b);
                        Invokes.RemoveAll(i => i.owner == b);
                    }
                    c.gameObject.components.Remove(c);
                    c.destroyed = true;
                    break;
                default:
                    target.destroyed = true;
                    break;
            }
        }
    }
}
