// Stand-in for UnityEngine.SceneManagement: a scene is the code the host registered for its index;
// loading it destroys every object not kept by DontDestroyOnLoad and builds and wakes the scene anew.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        static int? pending;
        static AsyncOperation pendingOperation;

        public static void LoadScene(int sceneBuildIndex)
        {
            foreach (var t in Engine.Roots)
                if (!t.gameObject.kept) Object.Destroy(t.gameObject);
            Engine.Load(scenes[sceneBuildIndex]);
        }

        /// <summary>The load happens at the start of the next frame.</summary>
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            pending = sceneBuildIndex;
            return pendingOperation = new AsyncOperation();
        }

        internal static void LoadPending()
        {
            if (pending == null) return;
            int index = pending.Value;
            pending = null;
            LoadScene(index);
            pendingOperation.isDone = true;
        }
    }
}
