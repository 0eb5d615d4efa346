// Engine stand-in, the host's side: what the engine does around the scripts and no script calls.
// It runs frames, holds the scene and the scene builders, and takes input from the program that
// plays the engine's part.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
        internal static readonly List<GameObject> s_Roots = new List<GameObject>();
        internal static readonly List<Component> s_Destroyed = new List<Component>();
        internal static string s_NextScene;

        public static string SceneName { get; private set; }

        public static void RegisterScene(string _name, Action _build)
        {
            s_Scenes[_name] = _build;
        }

        /// <summary>
        /// Starts a run: nothing held, every axis at 0, and the named scene loaded at once.
        /// </summary>
        public static void Boot(string _scene)
        {
            Input.s_Held.Clear();
            Input.s_Axes.Clear();
            Load(_scene);
        }

        /// <summary>
        /// A prefab is built apart from the scene: it never starts, updates, or is found or hit.
        /// </summary>
        public static GameObject Prefab(string _name)
        {
            return new GameObject(_name, false);
        }

        public static void Hold(string _name)
        {
            Input.s_Held.Add(_name);
        }

        public static void Release(string _name)
        {
            Input.s_Held.Remove(_name);
        }

        public static void SetAxis(string _name, float _value)
        {
            Input.s_Axes[_name] = _value;
        }

        /// <summary>
        /// One frame: Start on what has not started, Update on all, bodies move, destroyed objects
        /// go, and a requested level loads. What is made or enabled during the frame starts on the
        /// next one.
        /// </summary>
        public static void RunFrame(float _seconds)
        {
            Time.deltaTime = _seconds;
            Time.time += _seconds;

            List<MonoBehaviour> behaviours = ActiveObjects().SelectMany(o => o.m_Components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();

            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.m_Started))
            {
                if (Live(behaviour))
                {
                    behaviour.m_Started = true;
                    behaviour.Call("Start");
                }
            }

            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (behaviour.m_Started && Live(behaviour))
                {
                    behaviour.Call("Update");
                }
            }

            foreach (Rigidbody body in ActiveObjects().SelectMany(o => o.m_Components.OfType<Rigidbody>()))
            {
                body.transform.position += body.velocity * _seconds;
            }

            foreach (Component component in s_Destroyed)
            {
                component.m_Destroyed = true;
                component.gameObject.m_Components.Remove(component);
            }
            s_Destroyed.Clear();

            if (s_NextScene != null)
            {
                Load(s_NextScene);
            }
        }

        /// <summary>
        /// The scene's active objects, parents before their children.
        /// </summary>
        public static IEnumerable<GameObject> ActiveObjects()
        {
            return s_Roots.ToList().SelectMany(Tree).Where(o => o.activeInHierarchy);
        }

        private static IEnumerable<GameObject> Tree(GameObject _obj)
        {
            return new[] { _obj }.Concat(_obj.transform.m_Children.ToList().SelectMany(c => Tree(c.gameObject)));
        }

        private static bool Live(MonoBehaviour _behaviour)
        {
            return _behaviour && _behaviour.enabled && _behaviour.gameObject.activeInHierarchy;
        }

        private static void Load(string _scene)
        {
            s_NextScene = null;
            s_Roots.Clear();
            SceneName = _scene;
            s_Scenes[_scene]();
        }
    }
}
