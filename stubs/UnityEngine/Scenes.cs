// Stand-in for the Unity engine: SceneManager of UnityEngine.SceneManagement, over the build scenes that the host registers.
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// How a scene is loaded.
    /// </summary>
    public enum LoadSceneMode
    {
        Single
    }

    /// <summary>
    /// A loaded scene.
    /// </summary>
    public struct Scene
    {
    }

    /// <summary>
    /// Loads the build scenes.
    /// </summary>
    public static class SceneManager
    {
        /// <summary>
        /// Raised after a scene is loaded and its objects are awake.
        /// </summary>
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        /// <summary>
        /// Number of build scenes.
        /// </summary>
        public static int sceneCountInBuildSettings => Engine._scenes.Count;

        /// <summary>
        /// Loads build scene <paramref name="sceneBuildIndex"/> at the end of the frame.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) => Engine._sceneToLoad = sceneBuildIndex;

        internal static void Loaded() => sceneLoaded?.Invoke(new Scene(), LoadSceneMode.Single);
    }
}
