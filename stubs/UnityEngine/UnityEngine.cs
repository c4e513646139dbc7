// A plain stand-in for Unity's engine (UnityEngine), which can't run here.
// It holds only the members that Imagination.MagicLens.Core calls; Debug
// writes to the console instead of Unity's console window.
using System;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }
    }

    public class GameObject : Object
    {
        public GameObject(string name)
        {
            this.name = name;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Log(message, null);
        }

        public static void Log(object message, Object context)
        {
            Console.Out.WriteLine(Format(string.Empty, message, context));
        }

        public static void LogWarning(object message)
        {
            LogWarning(message, null);
        }

        public static void LogWarning(object message, Object context)
        {
            Console.Error.WriteLine(Format("Warning: ", message, context));
        }

        public static void LogError(object message)
        {
            LogError(message, null);
        }

        public static void LogError(object message, Object context)
        {
            Console.Error.WriteLine(Format("Error: ", message, context));
        }

        public static void LogException(Exception exception)
        {
            Console.Error.WriteLine("Exception: " + exception);
        }

        /// <summary>
        /// The prefix, the trimming and the appended context name are this stub's own. Unity logs
        /// the message text unchanged and uses the context only to highlight that object.
        /// </summary>
        private static string Format(string kind, object message, Object context)
        {
            string text = (kind + message).TrimEnd();
            if (context != null) {
                text += " (" + context.name + ")";
            }
            return text;
        }
    }
}
