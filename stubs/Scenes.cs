// Stand-in for the Unity engine (see Engine.cs): scene loading and UI text.
using System;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Set by the host: places scene i.
        public static Action<int> sceneLoaded;

        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.objects.Clear();
            sceneLoaded(sceneBuildIndex);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component { public string text; }
}
