// Stand-in for the Unity engine's scene loading: a scene is what the player registered for its name; others are empty.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class Scenes
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();

        internal static void Register(string name, Action build) { builders[name] = build; }

        // Loads at the start of the next frame, as Unity does, and completes the returned operation.
        internal static AsyncOperation LoadNextFrame(string sceneName)
        {
            AsyncOperation op = new AsyncOperation();
            Engine.Post(() => { Load(sceneName); op.Complete(); });
            return op;
        }

        internal static void Load(string sceneName)
        {
            Engine.DestroyScene();
            Action build;
            if (builders.TryGetValue(sceneName, out build) && build != null) build();
        }
    }
}
