// Stand-in for UnityEngine.SceneManagement: LoadScene builds the scene the driving program registered for that index.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();

        /// <summary>Driver: what building the scene of this build index does.</summary>
        public static void Register(int index, Action build) { scenes[index] = build; }

        /// <summary>The open scene goes and the new one is built at the start of the next frame.</summary>
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) { Engine.pendingScene = sceneBuildIndex; }

        internal static void Build(int index)
        {
            if (scenes.TryGetValue(index, out var build)) Engine.LoadScene(build);
            else Debug.LogError($"Scene with build index {index} couldn't be loaded: it is not registered.");
        }
    }
}
