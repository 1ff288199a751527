// Stands in for Unity's UI and SceneManager.
using System;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Console.WriteLine("LoadScene " + sceneName);
    }
}
