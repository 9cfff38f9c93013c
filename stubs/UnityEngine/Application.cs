// Stands in for Unity's engine: Application (Android), Debug (to stderr), Input (host keys, still gyro), keyboard, and the Android shell (calls printed, answers default).
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum RuntimePlatform { WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }

    public static class Application
    {
        /// <summary>
        /// Always Android in this stub, whatever machine runs it; Unity reports the platform that
        /// is actually running.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static string persistentDataPath { get { Directory.CreateDirectory(Host.DataPath); return Host.DataPath; } }
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
        public static void LogException(Exception exception) { Console.Error.WriteLine("Exception: " + exception); }
    }

    public enum KeyCode { Escape = 27, W = 119 }
    public enum TouchPhase { Began, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase { get; set; }
        public Vector2 position { get; set; }
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) { return Host.keysDown.Contains(key); }
        /// <summary>
        /// No touch input exists here: the count is always zero and touches is an empty array,
        /// unlike Unity, which reports the screen's touches.
        /// </summary>
        public static int touchCount { get { return 0; } }
        public static Touch[] touches { get { return new Touch[0]; } }
        public static Gyroscope gyro { get; } = new Gyroscope();
    }

    // No sensor here: the phone is held still, upright.
    public class Gyroscope
    {
        public bool enabled { get; set; }
        public Quaternion attitude { get { return Quaternion.identity; } }
    }

    public enum TouchScreenKeyboardType { Default }

    public class TouchScreenKeyboard
    {
        public string text { get; set; } = "";
        public bool done { get; private set; }
        /// <summary>
        /// Shows nothing and keeps only the text, ignoring the other arguments, unlike Unity, which
        /// opens the on-screen keyboard; nothing sets done, so it stays false.
        /// </summary>
        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert)
        {
            return new TouchScreenKeyboard { text = text };
        }
    }

    public class AndroidJavaObject : IDisposable
    {
        readonly string className;
        internal AndroidJavaObject(string className, bool quiet) { this.className = className; }
        public AndroidJavaObject(string className, params object[] args) : this(className, true) { Print("new", args); }

        void Print(string what, object[] args)
        {
            Console.Error.WriteLine("[Android] " + className + " " + what + "(" + string.Join(", ", args.Select(a => a == null ? "null" : a.ToString())) + ")");
        }
        // The shell answers nothing; a Java object asked for stands for the shell's own.
        T Default<T>(string member) { return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(className + "." + member, true) : default(T); }

        public void Call(string methodName, params object[] args) { Print(methodName, args); }
        public T Call<T>(string methodName, params object[] args) { Print(methodName, args); return Default<T>(methodName); }
        public T GetStatic<T>(string fieldName) { Print(fieldName, new object[0]); return Default<T>(fieldName); }
        public void Dispose() { }
        public override string ToString() { return className; }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className, true) { }
    }

    public class AndroidJavaException : Exception { }
}
