// Stand-in for Unity's UnityEngine.Debug: logging to the console.
using System;

namespace UnityEngine
{
    /// <summary>Writes log lines to the console (errors to standard error).</summary>
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
        public static void LogException(Exception exception) => Console.Error.WriteLine("Exception: " + exception);
    }
}
