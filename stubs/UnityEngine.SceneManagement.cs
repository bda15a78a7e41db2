// Stand-in for Unity's scene loading: the host registers a builder for each scene name; a load
// requested during a frame happens at its end, when every object not kept by DontDestroyOnLoad goes.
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
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static string pending;
        static Scene active;

        public static void Register(string name, Action build) { scenes[name] = build; }
        public static Scene GetActiveScene() { return active; }

        public static void LoadScene(string name)
        {
            if (!scenes.ContainsKey(name)) throw new ArgumentException("Scene '" + name + "' is not registered");
            pending = name;
            if (!Engine.inFrame) LoadPending();
        }

        internal static void LoadPending()
        {
            if (pending == null) return;
            string name = pending;
            pending = null;
            // The scene's objects go, and the prefabs it built with them.
            foreach (GameObject g in Engine.all.Where(g => g.transform.parent == null && !g.keep).ToList()) Engine.DestroyNow(g);
            active = new Scene { name = name };
            Engine.Build(scenes[name]);
        }

        internal static void Reset()
        {
            pending = null;
            active = new Scene();
        }
    }
}
