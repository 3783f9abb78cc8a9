// Stand-in for the Unity engine, written for this project: Time, Input, Physics2D, Screen, Application, Debug, Gizmos.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public static class Input
    {
        static readonly HashSet<string> held = new HashSet<string>(), pressed = new HashSet<string>(), down = new HashSet<string>();

        public static bool GetKey(string name) => held.Contains(name);
        public static bool GetKeyDown(string name) => down.Contains(name);

        // The host's part: a player holds a key down, and lets it go.
        public static void Press(string name)
        {
            if (held.Add(name)) pressed.Add(name);
        }

        public static void Release(string name) => held.Remove(name);

        internal static void BeginFrame()
        {
            down.Clear();
            down.UnionWith(pressed);
            pressed.Clear();
        }

        internal static void Reset()
        {
            held.Clear();
            pressed.Clear();
            down.Clear();
        }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0f, -9.81f);
        internal static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();

        /// <summary>
        /// Any integers are accepted here, while Unity rejects layers outside 0 to 31. Nothing in
        /// this stub acts on the ignored pairs.
        /// </summary>
        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            var pair = layer1 < layer2 ? (layer1, layer2) : (layer2, layer1);
            if (ignore) ignored.Add(pair);
            else ignored.Remove(pair);
        }

        public static bool GetIgnoreLayerCollision(int layer1, int layer2) => ignored.Contains(layer1 < layer2 ? (layer1, layer2) : (layer2, layer1));
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;
        public static bool fullScreen { get; set; }

        public static void SetResolution(int width, int height, bool fullScreen)
        {
            Screen.width = width;
            Screen.height = height;
            Screen.fullScreen = fullScreen;
        }
    }

    public static class Application
    {
        public static int targetFrameRate = -1;

        // The host's part: Quit is recorded, so that the host ends its loop.
        public static bool quitRequested { get; internal set; }

        public static void Quit() => quitRequested = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Gizmos
    {
        public static Color color { get; set; }

        /// <summary>
        /// Draws nothing, while Unity draws the sphere in the Scene view.
        /// </summary>
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }
}
