// Stands in for the Unity engine: scene loading. A load happens at the start of the next frame,
// an asynchronous one once its second of loading has passed: it destroys the loaded scene's objects, but those kept by DontDestroyOnLoad, then raises
// sceneLoaded, whose handlers (the host) create the new scene's objects.
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public struct Scene
    {
        internal Scene(int buildIndex)
        {
            this.buildIndex = buildIndex;
        }

        public int buildIndex { get; }
    }

    public static class SceneManager
    {
        static int pending = -1;
        static AsyncOperation operation;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static void LoadScene(int sceneBuildIndex)
        {
            pending = sceneBuildIndex;
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            pending = sceneBuildIndex;
            operation = new AsyncOperation(Time.unscaledTime);
            return operation;
        }

        internal static void LoadPending()
        {
            if (pending < 0 || (operation != null && operation.progress < AsyncOperation.Loaded))
            {
                return;
            }
            int index = pending;
            pending = -1;
            foreach (GameObject go in Engine.Objects.ToArray())
            {
                if (go.transform.parent == null && !go.dontDestroyOnLoad && !go.destroyed)
                {
                    Engine.DestroyNow(go);
                }
            }
            Engine.Build(() => sceneLoaded?.Invoke(new Scene(index), LoadSceneMode.Single));
            if (operation != null)
            {
                operation.isDone = true;
                operation = null;
            }
        }

        internal static void Reset()
        {
            pending = -1;
            operation = null;
        }
    }
}
