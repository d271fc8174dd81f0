// A stand-in for the Unity engine: objects, components and the frame loop.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.AI;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class GameObject
    {
        public static List<GameObject> All = new List<GameObject>();
        public string name;
        public string tag = "Untagged";
        public bool activeSelf = true;
        public Transform transform;
        internal List<Component> Components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            All.Add(this);
            transform = AddComponent<Transform>();
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() => Components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            Components.Add(c);
            return c;
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
    }

    public class MonoBehaviour : Component
    {
        bool started;

        internal void Send(string method, params object[] args) => GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);

        internal void Begin()
        {
            if (!started)
            {
                started = true;
                Send("Start");
            }
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        float yaw;
        Transform up;
        List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get { return up; }
            // Setting null throws here, where Unity allows it in order to detach. The old parent
            // also keeps the child in its list, and position stays a world value that does not
            // follow the parent as it does in Unity.
            set { up = value; value.children.Add(this); }
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// Only y turns here; x and z are ignored, unlike Unity's Rotate.
        /// </summary>
        public void Rotate(float x, float y, float z) => yaw += y;
        public Vector3 TransformPoint(Vector3 v) => position + TransformDirection(v);

        public Vector3 TransformDirection(Vector3 v)
        {
            float c = (float)Math.Cos(yaw * Math.PI / 180), s = (float)Math.Sin(yaw * Math.PI / 180);
            return new Vector3(v.x * c + v.z * s, v.y, v.z * c - v.x * s);
        }
    }

    public class Collider : Component
    {
    }

    public class CharacterController : Collider
    {
        public void Move(Vector3 motion)
        {
            transform.position = transform.position + motion;
            // There are no collisions here, and y is clamped at 0, which Unity's
            // CharacterController does not do.
            transform.position.y = Math.Max(transform.position.y, 0);
        }
    }

    public class SphereCollider : Collider
    {
        public float radius;
        public bool isTrigger;
        List<CharacterController> inside = new List<CharacterController>();

        internal void Step()
        {
            List<CharacterController> now = Engine.Live<CharacterController>().Where(c => isTrigger && Vector3.Distance(c.transform.position, transform.position) < radius).ToList();
            foreach (CharacterController c in now.Except(inside))
            {
                foreach (MonoBehaviour b in gameObject.Components.OfType<MonoBehaviour>())
                {
                    // Only the trigger's own behaviours get OnTriggerEnter here, passed the
                    // CharacterController; Unity also messages the entering object.
                    b.Send("OnTriggerEnter", c);
                }
            }
            inside = now;
        }
    }

    public static class Engine
    {
        internal static IEnumerable<T> Live<T>() where T : Component => GameObject.All.ToArray().SelectMany(g => g.Components.OfType<T>()).Where(c => c.gameObject.activeInHierarchy);

        public static void Frame(float length)
        {
            Time.deltaTime = length;
            Time.time += length;
            foreach (MonoBehaviour b in Live<MonoBehaviour>())
            {
                b.Begin();
                b.Send("Update");
            }
            foreach (NavMeshAgent a in Live<NavMeshAgent>())
            {
                a.Step();
            }
            foreach (SphereCollider t in Live<SphereCollider>())
            {
                t.Step();
            }
            if (SceneManager.Load())
            {
                foreach (MonoBehaviour b in Live<MonoBehaviour>())
                {
                    b.Begin();
                }
            }
        }
    }

    public static class Time
    {
        public static float time;
        public static float deltaTime;
    }

    public enum KeyCode
    {
        Return
    }

    public static class Input
    {
        public static HashSet<string> Released = new HashSet<string>();
        public static Dictionary<string, float> Axes = new Dictionary<string, float>();

        public static bool GetButtonUp(string name) => Released.Contains(name);
        public static bool GetKeyUp(KeyCode key) => Released.Contains(key.ToString());
        public static float GetAxis(string name) => Axes.TryGetValue(name, out float v) ? v : 0;
    }
}
