// Stand-in for Unity's scene loading (UnityEngine.SceneManagement): the host registers a builder for
// each scene name; a load at the end of the frame removes every object not kept by DontDestroyOnLoad
// and builds the named scene (an unknown name gives an empty scene).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static string active = "";
        static string pending;

        /// <summary>Stand-in only: what the editor's scene file holds, built by code.</summary>
        public static void Register(string sceneName, Action build) => builders[sceneName] = build;

        public static void LoadScene(string sceneName) => pending = sceneName;

        public static Scene GetActiveScene() => new Scene { name = active };

        internal static void Apply()
        {
            if (pending == null)
            {
                return;
            }
            active = pending;
            pending = null;
            foreach (var obj in Engine.objects.Where(o => o.transform.parent == null && !o.kept).ToList())
            {
                Engine.Remove(obj);
            }
            if (builders.TryGetValue(active, out var build))
            {
                build();
            }
        }

        internal static void Reset()
        {
            active = "";
            pending = null;
        }
    }
}
