// A plain stand-in for the game engine's static services and its player loop, not the engine:
// the host (the example and the tests) sets the input, runs frames and loads the level asked for.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// One frame: Start once on behaviours not yet started, then Update on all, then
        /// LateUpdate on all, called by name as the engine does.
        /// </summary>
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            List<MonoBehaviour> behaviours = GameObject.live.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            behaviours.ForEach(b => Call(b, "Update"));
            behaviours.ForEach(b => Call(b, "LateUpdate"));
        }

        internal static void Call(Component target, string methodName, params object[] arguments)
        {
            MethodInfo method = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, arguments, null);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Mathf
    {
        public static float Sin(float f) => (float)Math.Sin(f);

        public static int CeilToInt(float f) => (int)Math.Ceiling(f);

        /// <summary>The turn from current to target, between -180 and 180 degrees.</summary>
        public static float DeltaAngle(float current, float target)
        {
            float delta = ((target - current) % 360 + 360) % 360;
            return delta > 180 ? delta - 360 : delta;
        }
    }

    public static class Random
    {
        static readonly System.Random source = new System.Random();

        public static float Range(float min, float max) => min + (float)source.NextDouble() * (max - min);

        /// <summary>max is excluded.</summary>
        public static int Range(int min, int max) => source.Next(min, max);
    }

    public static class Input
    {
        /// <summary>Set by the host: the pointer, the buttons held down and the touches.</summary>
        public static Vector3 mousePosition;
        public static readonly HashSet<string> buttons = new HashSet<string>();
        public static readonly List<Vector2> touches = new List<Vector2>();

        public static int touchCount => touches.Count;

        public static bool GetButton(string buttonName) => buttons.Contains(buttonName);

        public static Touch GetTouch(int index) => new Touch { position = touches[index] };
    }

    public struct Touch
    {
        public Vector2 position;
    }

    public static class Application
    {
        /// <summary>The level asked for, or -1: the host loads it after the frame and clears this.</summary>
        public static int levelAsked = -1;

        public static void LoadLevel(int index) => levelAsked = index;
    }

    /// <summary>Kept in memory only.</summary>
    public static class PlayerPrefs
    {
        public static readonly SortedDictionary<string, string> saved = new SortedDictionary<string, string>();

        public static string GetString(string key, string defaultValue) => saved.TryGetValue(key, out string value) ? value : defaultValue;

        public static void SetString(string key, string value) => saved[key] = value;
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }
}
