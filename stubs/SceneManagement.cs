// Stand-in for the Unity engine's scene manager. Loading a scene makes it active and unloads the
// old one's objects; it builds nothing, since the host builds what a scene holds.
using System;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>
        /// Scene names by build index, as the build settings list them: the host's to give.
        /// </summary>
        public static string[] scenesInBuild = new string[0];

        static int active;
        static AsyncOperation pending;

        public static Scene GetActiveScene() => new Scene { name = scenesInBuild[active], buildIndex = active };

        /// <summary>
        /// The scene becomes active at the start of the next frame.
        /// </summary>
        public static void LoadScene(string sceneName) =>
            pending = new AsyncOperation { sceneIndex = Array.IndexOf(scenesInBuild, sceneName), progress = 0.9f };

        /// <summary>
        /// Progress grows by 0.3 at the start of each frame up to 0.9; the frame after that the
        /// scene becomes active and isDone is set.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) =>
            pending = new AsyncOperation { sceneIndex = sceneBuildIndex };

        internal static void Advance()
        {
            if (pending == null) return;
            if (pending.progress < 0.9f)
            {
                pending.progress = Math.Min(pending.progress + 0.3f, 0.9f);
                return;
            }
            pending.isDone = true;
            active = pending.sceneIndex;
            pending = null;
            Engine.UnloadScene();
        }

        internal static void Reset()
        {
            active = 0;
            pending = null;
        }
    }
}
