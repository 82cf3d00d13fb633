// Stand-in for Unity's Debug: console lines on standard output.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }

        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }

        public static void LogError(object message) { Console.WriteLine("Error: " + message); }

        /// <summary>
        /// Prints only the first stack-trace line; Unity logs the whole trace.
        /// </summary>
        public static void LogException(Exception e)
        {
            string trace = e.StackTrace == null ? string.Empty : e.StackTrace.Split('\n')[0].Trim();
            Console.WriteLine(e.GetType().Name + ": " + e.Message + "\n  " + trace);
        }
    }
}
