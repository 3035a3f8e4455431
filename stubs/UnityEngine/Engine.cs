// Stand-in for Unity's UnityEngine: log, time, application and resources.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        // Goes to the console, or to PlayerHooks.Log when the player has set it (the player prints it).
        public static void Log(object message)
        {
            PlayerHooks.Report(message == null ? "Null" : message.ToString());
        }

        public static void LogWarning(object message)
        {
            PlayerHooks.Report("warning: " + (message == null ? "Null" : message.ToString()));
        }
    }

    public static class Time
    {
        public static float fixedDeltaTime { get; set; } = 0.02f;
    }

    public static class Application
    {
        internal static bool quitRequested;

        public static int targetFrameRate { get; set; } = -1;

        // Ends the run at the end of this frame (the player reads the flag).
        public static void Quit()
        {
            quitRequested = true;
        }
    }

    public static class Resources
    {
        // The project's art is not here: nothing is found.
        public static Object Load(string path, Type systemTypeInstance)
        {
            return null;
        }
    }
}
