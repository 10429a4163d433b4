// Stand-in for Unity's SceneManagement: loading a scene destroys the objects not kept by
// DontDestroyOnLoad, makes the scene active and raises sceneLoaded, on which the host builds the
// scene's objects (scenes themselves are not written). A load takes effect at the next frame.
using System;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
    }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        private static Scene active;
        internal static string pending;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => active;

        public static void LoadScene(string sceneName) => pending = sceneName;

        public static void LoadSceneAsync(string sceneName) => pending = sceneName;

        /// <summary>At the start of a frame: switches to the scene asked for, if any.</summary>
        internal static void Update()
        {
            if (pending == null)
            {
                return;
            }
            var name = pending;
            pending = null;
            foreach (var go in GameObject.Live.Where(g => g.transform.parent == null && !g.dontDestroyOnLoad).ToList())
            {
                Object.Destroy(go);
            }
            active = new Scene { name = name };
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }

        internal static void Reset()
        {
            active = default;
            pending = null;
            sceneLoaded = null;
        }
    }
}
