// Stand-in for the Unity engine: time, input with Unity's default axes, cursor, application, logging.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode
    {
        None, W, A, S, D, Space, Escape, LeftShift, RightShift, UpArrow, DownArrow, LeftArrow, RightArrow, Mouse0,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9
    }

    public static class Input
    {
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), heldLastFrame = new HashSet<KeyCode>();
        internal static float mouseX, mouseY;

        public static bool GetKey(KeyCode key) => held.Contains(key);

        // Only on the first frame that the key is held.
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !heldLastFrame.Contains(key);
        /// <summary>
        /// Only digit names work here, because the name is turned into an Alpha key. Names such as
        /// "a" or "space", which Unity accepts, throw here.
        /// </summary>
        public static bool GetKeyDown(string name) => GetKeyDown(Enum.Parse<KeyCode>("Alpha" + name));

        static float Key(KeyCode key, KeyCode other = KeyCode.None) => GetKey(key) || GetKey(other) ? 1 : 0;

        /// <summary>
        /// Key axes jump straight to -1, 0 or 1, as Unity's GetAxisRaw does. Unity's GetAxis eases
        /// them in and out instead.
        /// </summary>
        public static float GetAxis(string axisName) => axisName switch
        {
            "Horizontal" => Key(KeyCode.D, KeyCode.RightArrow) - Key(KeyCode.A, KeyCode.LeftArrow),
            "Vertical" => Key(KeyCode.W, KeyCode.UpArrow) - Key(KeyCode.S, KeyCode.DownArrow),
            "Jump" => Key(KeyCode.Space),
            "Cancel" => Key(KeyCode.Escape),
            "Mouse X" => mouseX,
            "Mouse Y" => mouseY,
            _ => throw new ArgumentException("Input Axis " + axisName + " is not setup."),
        };
    }

    public enum CursorLockMode { None, Locked }

    public static class Cursor
    {
        public static CursorLockMode lockState { get; set; }
    }

    public static class Application
    {
        // The host stops after the frame in which this is called.
        public static void Quit() => Engine.QuitRequested = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine(message);
    }

    public static class Gizmos
    {
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }
}
