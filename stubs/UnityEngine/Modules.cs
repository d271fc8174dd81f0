// A stand-in for the Unity engine: UI, scene management and navigation.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Scrollbar : Component
    {
        public float value;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        public static Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        static string active;
        static string pending;

        public static Scene GetActiveScene() => new Scene { name = active };
        public static void LoadScene(string path) => pending = path;

        internal static bool Load()
        {
            if (pending == null)
            {
                return false;
            }
            GameObject.All.Clear();
            active = pending.Substring(pending.LastIndexOf('/') + 1);
            // A path missing from Scenes throws KeyNotFoundException here, where Unity only logs
            // that the scene cannot be loaded.
            Action build = Scenes[pending];
            pending = null;
            build();
            return true;
        }
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Component
    {
        public Vector3 destination;
        public float speed = 3.5f;

        internal void Step()
        {
            float left = Vector3.Distance(destination, transform.position), step = speed * Time.deltaTime;
            transform.position = left <= step ? destination : transform.position + (destination - transform.position) * (step / left);
        }
    }
}
