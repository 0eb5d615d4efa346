// Engine stand-in: the engine's static services that src/ calls: time, input, randomness, level
// loading, logging and the physics query.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    /// <summary>
    /// Inputs are held by name ("joystick 2 button 0", "left shift") and axes set by name, both by
    /// the host.
    /// </summary>
    public static class Input
    {
        internal static readonly HashSet<string> s_Held = new HashSet<string>();
        internal static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();

        public static bool GetKey(string _name)
        {
            // "joystick button N" is button N on any pad.
            Match anyPad = Regex.Match(_name, "^joystick( button \\d+)$");
            if (anyPad.Success)
            {
                return s_Held.Any(h => Regex.IsMatch(h, "^joystick( \\d+)?" + anyPad.Groups[1].Value + "$"));
            }

            return s_Held.Contains(_name);
        }

        public static bool GetKey(KeyCode _key)
        {
            // LeftShift is held as "left shift".
            return GetKey(Regex.Replace(_key.ToString(), "(?<=.)([A-Z])", " $1").ToLowerInvariant());
        }

        public static float GetAxis(string _name)
        {
            return s_Axes.TryGetValue(_name, out float value) ? value : 0.0f;
        }

        // No pad is plugged into the stand-in: its input arrives by name from the host.
        public static string[] GetJoystickNames()
        {
            return new string[0];
        }
    }

    public static class Random
    {
        private static System.Random s_Random = new System.Random();

        public static void InitState(int _seed)
        {
            s_Random = new System.Random(_seed);
        }

        public static float Range(float _min, float _max)
        {
            return _min + (float)s_Random.NextDouble() * (_max - _min);
        }

        // The maximum is excluded.
        public static int Range(int _min, int _max)
        {
            return s_Random.Next(_min, _max);
        }
    }

    public static class Application
    {
        /// <summary>
        /// Replaces the scene at the end of the frame with the one registered under this name.
        /// </summary>
        public static void LoadLevel(string _name)
        {
            if (!Host.s_Scenes.ContainsKey(_name))
            {
                Debug.Log("Level '" + _name + "' is not registered; nothing is loaded");
                return;
            }

            Host.s_NextScene = _name;
        }
    }

    public static class Debug
    {
        public static void Log(object _message)
        {
            Console.WriteLine(_message == null ? "Null" : _message.ToString());
        }
    }

    public static class Physics
    {
        /// <summary>
        /// The enabled colliders of active objects on a layer in the mask whose object lies within
        /// the radius of the point.
        /// </summary>
        public static Collider[] OverlapSphere(Vector3 _position, float _radius, LayerMask _mask)
        {
            return Host.ActiveObjects()
                .Where(o => (_mask.value & (1 << o.layer)) != 0 && (o.transform.position - _position).magnitude <= _radius)
                .SelectMany(o => o.m_Components.OfType<Collider>())
                .Where(c => c.enabled)
                .ToArray();
        }
    }
}
