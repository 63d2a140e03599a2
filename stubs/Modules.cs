// Stand-in for the game engine's UI, event and scene modules (UnityEngine.UI, UnityEngine.Events,
// UnityEngine.SceneManagement). Scenes are built by the builders that the host registers.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) => calls.Add(call);

        public void Invoke()
        {
            foreach (UnityAction call in calls.ToArray())
            {
                call();
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        string shown = string.Empty;

        public string text
        {
            get { return shown; }
            set
            {
                shown = value;
                Host.Trace("text " + name + ": " + value);
            }
        }
    }

    public class Button : Component
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
        public string name;
    }

    public static class SceneManager
    {
        // The load happens at the end of the step.
        public static void LoadScene(string sceneName) => Host.pendingScene = Host.SceneIndex(sceneName);
        public static void LoadScene(int sceneBuildIndex) => Host.pendingScene = sceneBuildIndex;
        public static Scene GetActiveScene() => new Scene { buildIndex = Host.activeScene, name = Host.SceneName(Host.activeScene) };
    }
}
