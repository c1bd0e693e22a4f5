// Stands in for Unity's UnityEngine.Debug: the log, written to the console one line a message;
// logged exceptions are also kept for Engine.Exceptions.
using System;

namespace UnityEngine
{
    /// <summary>Writes to the log.</summary>
    public static class Debug
    {
        /// <summary>Logs a message.</summary>
        public static void Log(object message)
        {
            Console.WriteLine(OneLine(message));
        }

        /// <summary>Logs a warning.</summary>
        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + OneLine(message));
        }

        /// <summary>Logs an error.</summary>
        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + OneLine(message));
        }

        /// <summary>Logs an exception and keeps it in Engine.Exceptions.</summary>
        public static void LogException(Exception exception)
        {
            Engine.RecordException(exception);
            string where = exception.StackTrace?.Split('\n')[0].Trim() ?? string.Empty;
            Console.WriteLine($"Exception: {exception.GetType().Name}: {OneLine(exception.Message)} {where}".TrimEnd());
        }

        private static string OneLine(object message) => (message?.ToString() ?? "Null").Replace("\r", string.Empty).Replace('\n', ' ');
    }
}
