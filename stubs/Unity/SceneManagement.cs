// Stand-in for the Unity engine: one loaded scene at a time (the last one the host or the game loaded).
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal string name;
        public bool isLoaded => name == Host.activeScene;
        public GameObject[] GetRootGameObjects() => isLoaded ? Host.roots.Where(g => !g.persistent).ToArray() : new GameObject[0];
    }

    public static class SceneManager
    {
        public static Scene GetSceneByName(string name) => new Scene { name = name };

        // Destroys the scene's roots at once.
        public static AsyncOperation UnloadSceneAsync(Scene scene)
        {
            foreach (var g in scene.GetRootGameObjects()) Host.DestroyNow(g);
            if (scene.isLoaded) Host.activeScene = "";
            return new AsyncOperation { isDone = true };
        }
    }
}
