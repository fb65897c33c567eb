// Stand-in for UnityEngine.Application, Time and Debug (Unity engine): paths and quit, the frame clock, logging to standard output.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        private static string sPersistentDataPath;

        /// <summary>Where the game keeps its files; the player sets it from its settings, tests to a temporary folder.</summary>
        public static string persistentDataPath
        {
            get
            {
                if (sPersistentDataPath == null)
                {
                    sPersistentDataPath = Path.Combine(Path.GetTempPath(), "game-persistent");
                    Directory.CreateDirectory(sPersistentDataPath);
                }
                return sPersistentDataPath;
            }
            // Unity's persistentDataPath has no setter. Setting it here, and creating the folder
            // on set or on first read, has no Unity counterpart.
            set
            {
                sPersistentDataPath = value;
                Directory.CreateDirectory(value);
            }
        }

        public static string dataPath
        {
            get { return AppContext.BaseDirectory; }
        }

        public static string streamingAssetsPath
        {
            get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); }
        }

        public static string version = "1.0";
        public static int targetFrameRate = -1;
        public static bool isPlaying = true;
        public static bool isEditor;

        /// <summary>Last address handed to OpenURL (there is no browser).</summary>
        public static string LastOpenedURL { get; private set; }

        public static void OpenURL(string url)
        {
            LastOpenedURL = url;
            Debug.Log("Application.OpenURL: " + url);
        }

        public static void Quit()
        {
            Engine.QuitRequested = true;
        }
    }

    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float fixedDeltaTime = Engine.FrameTime;
        public static float timeScale = 1f;
        public static int frameCount { get; private set; }

        /// <summary>
        /// Unity gives real elapsed seconds. Here it is the sum of fixed frame times, so it stands
        /// still between frames.
        /// </summary>
        public static float realtimeSinceStartup
        {
            get { return unscaledTime; }
        }

        /// <summary>
        /// Equal to time and never reset by a scene load, unlike Unity's.
        /// </summary>
        public static float timeSinceLevelLoad
        {
            get { return time; }
        }

        public static float fixedTime
        {
            get { return time; }
        }

        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            unscaledTime += dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
        }

        internal static void ResetClock()
        {
            time = 0f;
            deltaTime = 0f;
            unscaledTime = 0f;
            unscaledDeltaTime = 0f;
            timeScale = 1f;
            frameCount = 0;
        }
    }

    public enum LogType
    {
        Error = 0,
        Assert = 1,
        Warning = 2,
        Log = 3,
        Exception = 4
    }

    public interface ILogger
    {
        bool logEnabled { get; set; }
    }

    public sealed class Logger : ILogger
    {
        public bool logEnabled { get; set; }
    }

    public static class Debug
    {
        private static readonly Logger sLogger = new Logger { logEnabled = true };

        public static ILogger unityLogger
        {
            get { return sLogger; }
        }

        /// <summary>Every line logged, for the host and tests (the console's stand-in).</summary>
        public static event Action<LogType, string> Logged;

        private static readonly System.Collections.Generic.HashSet<string> sPrintedExceptions = new System.Collections.Generic.HashSet<string>();

        private static void Write(LogType type, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            if (Logged != null)
            {
                Logged(type, text);
            }
            if (!sLogger.logEnabled)
            {
                return;
            }
            // As the console's Collapse: an exception already printed (same text, same place) is not printed again.
            if (type == LogType.Exception && !sPrintedExceptions.Add(text))
            {
                return;
            }
            string prefix = type == LogType.Log ? "" : type + ": ";
            Console.Out.WriteLine(prefix + text);
        }

        public static void Log(object message)
        {
            Write(LogType.Log, message);
        }

        public static void Log(object message, Object context)
        {
            Write(LogType.Log, message);
        }

        public static void LogFormat(string format, params object[] args)
        {
            Write(LogType.Log, string.Format(format, args));
        }

        public static void LogWarning(object message)
        {
            Write(LogType.Warning, message);
        }

        public static void LogWarning(object message, Object context)
        {
            Write(LogType.Warning, message);
        }

        public static void LogError(object message)
        {
            Write(LogType.Error, message);
        }

        public static void LogError(object message, Object context)
        {
            Write(LogType.Error, message);
        }

        public static void LogErrorFormat(string format, params object[] args)
        {
            Write(LogType.Error, string.Format(format, args));
        }

        public static void LogException(Exception exception)
        {
            Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message + "\n" + exception.StackTrace);
        }

        public static void DrawLine(Vector3 start, Vector3 end, Color color)
        {
        }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color)
        {
        }

        public static void Assert(bool condition)
        {
            if (!condition)
            {
                Write(LogType.Assert, "Assertion failed");
            }
        }
    }
}
