// Stands in for the Unity engine: coroutines and what they wait for.
using System;
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        readonly IEnumerator routine;
        object waitFor;
        float resumeAt;
        internal bool done;
        internal string methodName;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal bool AtEndOfFrame => waitFor is WaitForEndOfFrame;

        internal void Stop()
        {
            done = true;
        }

        internal bool Ready()
        {
            switch (waitFor)
            {
                case WaitForSeconds _:
                    return Time.time >= resumeAt;
                case CustomYieldInstruction custom:
                    return !custom.keepWaiting;
                case Coroutine nested:
                    return nested.done;
                case AsyncOperation operation:
                    return operation.isDone;
                default:
                    return true;
            }
        }

        internal void Advance()
        {
            if (done)
            {
                return;
            }
            // An exception thrown by the routine is not caught in this stub and passes out to
            // whatever advanced it, whereas Unity logs it and ends only that coroutine.
            if (!routine.MoveNext())
            {
                done = true;
                return;
            }
            waitFor = routine.Current;
            if (waitFor is WaitForSeconds seconds)
            {
                resumeAt = Time.time + seconds.seconds;
            }
            else if (waitFor is IEnumerator nested)
            {
                waitFor = owner.StartCoroutine(nested);
            }
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    /// <summary>
    /// Unlike Unity's class, this one does not implement IEnumerator, so it cannot be iterated or
    /// handed to StartCoroutine as a routine.
    /// </summary>
    public abstract class CustomYieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }

    public sealed class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly float until;

        public WaitForSecondsRealtime(float time)
        {
            until = Time.unscaledTime + time;
        }

        public override bool keepWaiting => Time.unscaledTime < until;
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;

        public WaitUntil(Func<bool> predicate)
        {
            this.predicate = predicate;
        }

        public override bool keepWaiting => !predicate();
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> predicate;

        public WaitWhile(Func<bool> predicate)
        {
            this.predicate = predicate;
        }

        public override bool keepWaiting => predicate();
    }

    /// <summary>A scene load that takes a second of unscaled time; as in Unity, its progress
    /// stops at 0.9 until the scene is switched.</summary>
    public class AsyncOperation : YieldInstruction
    {
        internal const float Loaded = 0.9f;
        readonly float startedAt;

        internal AsyncOperation(float startedAt)
        {
            this.startedAt = startedAt;
        }

        public bool isDone { get; internal set; }

        public float progress => isDone ? 1f : Mathf.Min(Loaded, (Time.unscaledTime - startedAt) * Loaded);
    }
}
