// Stand-in for the Unity engine's player services (Debug, Application, Resources) and, in place of
// the player loop, a frame pump that the host calls: Start before a behaviour's first Update.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum LogType
    {
        Error,
        Log
    }

    public static class Debug
    {
        public static void Log(object message) => Application.Write(message, LogType.Log);

        public static void LogError(object message) => Application.Write(message, LogType.Error);
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");

        internal static void Write(object message, LogType type)
        {
            Console.WriteLine(type == LogType.Error ? "[Error] " + message : message);
            logMessageReceived?.Invoke(message?.ToString(), string.Empty, type);
        }
    }

    public static class Resources
    {
        /// <summary>
        /// Nothing is loaded from asset files here, so there is nothing to unload.
        /// </summary>
        public static void UnloadUnusedAssets()
        {
        }
    }

    public static class FramePump
    {
        internal static readonly List<MonoBehaviour> live = new List<MonoBehaviour>();

        public static void Step(int frames = 1)
        {
            for (var frame = 0; frame < frames; frame++)
            {
                var behaviours = live.Where(b => b.gameObject.activeInHierarchy).ToList();
                foreach (var behaviour in behaviours.Where(b => !b.started))
                {
                    behaviour.started = true;
                    behaviour.Send("Start");
                }

                foreach (var behaviour in behaviours.Where(live.Contains))
                {
                    behaviour.Send("Update");
                }
            }
        }
    }
}
