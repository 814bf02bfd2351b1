// A plain stand-in for the Unity engine: scene loading. The scene files of the build settings stand
// in as builders that the host registers, each creating one scene's objects.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal int handle;

        public int buildIndex { get; internal set; }
        public bool isLoaded => handle != 0 && handle == SceneManager.GetActiveScene().handle;
    }

    public static class SceneManager
    {
        /// <summary>The build settings' scenes, by build index.</summary>
        public static readonly List<Action> builders = new List<Action>();
        static Scene active;
        static int? pending;
        internal static bool building;

        public static int sceneCountInBuildSettings => builders.Count;

        public static Scene GetActiveScene() => active;

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(int sceneBuildIndex) => pending = sceneBuildIndex;

        internal static void FinishLoading()
        {
            if (pending == null)
                return;
            PlayerLoop.objects.Where(o => o.scene.isLoaded).ToList().ForEach(PlayerLoop.Kill);
            active = new Scene { handle = active.handle + 1, buildIndex = pending.Value };
            pending = null;
            building = true;
            builders[active.buildIndex]();
            building = false;
            PlayerLoop.objects.Where(o => o.scene.isLoaded).ToList().ForEach(PlayerLoop.Wake);
        }
    }
}
