// Stand-in for the Unity engine's scene loading (UnityEngine.SceneManagement). The host fills the
// build list with a builder for each scene; a load destroys the old scene and builds the new one.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        // Scene names and builders, in build index order
        public static readonly List<(string name, Action build)> buildList = new List<(string, Action)>();
        static Scene active;
        static AsyncOperation pending;

        public static Scene GetActiveScene() => active;

        public static void LoadScene(int sceneBuildIndex) => pending = new AsyncOperation(sceneBuildIndex, 0.9f);
        public static void LoadScene(string sceneName) => LoadScene(IndexOf(sceneName));
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => pending = new AsyncOperation(sceneBuildIndex, 0f);
        public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(IndexOf(sceneName));

        static int IndexOf(string sceneName) => buildList.FindIndex(s => s.name == sceneName);

        // Called at the start of each frame: an async load gets on by a third a frame until 0.9,
        // then waits for allowSceneActivation
        internal static void Advance()
        {
            AsyncOperation op = pending;
            if (op == null)
                return;
            op.progress = Math.Min(0.9f, op.progress + 0.3f);
            if (op.progress < 0.9f || !op.allowSceneActivation)
                return;
            pending = null;
            Engine.Unload();
            active = new Scene { name = buildList[op.sceneIndex].name, buildIndex = op.sceneIndex };
            buildList[op.sceneIndex].build();
            foreach (GameObject go in Engine.objects.ToList())
                Engine.Refresh(go, false);
            op.progress = 1f;
            op.isDone = true;
        }
    }
}

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal readonly int sceneIndex;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation = true;

        internal AsyncOperation(int sceneIndex, float progress)
        {
            this.sceneIndex = sceneIndex;
            this.progress = progress;
        }
    }
}
