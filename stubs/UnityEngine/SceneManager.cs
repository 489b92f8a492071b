// Stand-in for the Unity engine: loading a scene by name; the host registers how each scene is built.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new();

        public static void Register(string sceneName, Action build) => builders[sceneName] = build;

        // At the end of the frame the scene's objects go and the named scene is built again.
        public static void LoadScene(string sceneName) => PlayerLoop.AtEndOfFrame(() =>
        {
            GameObject.scene.Clear();
            PlayerLoop.routines.Clear();
            builders[sceneName]();
            PlayerLoop.StartNew();
        });
    }
}
