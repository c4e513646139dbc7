/*
 * Wires up the shared logger manager the way a Unity application would. It adds a Unity appender
 * and a memory appender capped at 8 messages, both formatted by DefaultLayout. Two loggers log
 * once at each level, one of them tied to a GameObject. The manager's level is then raised to
 * Warn, and the id, level and text of each message the memory appender holds are printed.
 */
using System;
using Imagination.MagicLens.Core.Logger;
using UnityEngine;
using ILogger = Imagination.MagicLens.Core.Logger.ILogger;

namespace LoggerExample
{
    /// <summary>
    /// Sets up the logger manager as a Unity application would, logs at each
    /// level and prints what the memory appender holds
    /// </summary>
    public class Program
    {
        public static void Main()
        {
            LoggerManager manager = LoggerManager.Instance;

            UnityAppender unityAppender = new UnityAppender("Unity");
            unityAppender.SetLayout(new DefaultLayout());
            manager.AddAppender(unityAppender);

            CircularMemoryAppender memoryAppender = new CircularMemoryAppender("Memory");
            memoryAppender.SetLayout(new DefaultLayout());
            memoryAppender.SetMessageCountMax(8);
            manager.AddAppender(memoryAppender);

            ILogger logger = manager.GetLogger("Imagination.MagicLens.Example.Program");
            // The GameObject becomes the context of every event this logger makes, and the tests
            // expect the Unity appender's output to end with its name in parentheses.
            ILogger lensLogger = manager.GetUnityLogger("Imagination.MagicLens.Example.Lens", new GameObject("ARCamera"));

            logger.Debug("Starting up");
            logger.Info("Loaded the scene");
            lensLogger.Warn("Tracking is weak");
            lensLogger.Error("Tracking lost", new InvalidOperationException("No camera frame"));
            logger.Fatal("Shutting down");

            manager.SetLogLevel(Level.Warn);
            logger.Info("This message is below the level and is dropped");

            Console.WriteLine("The memory appender holds:");
            foreach (LoggerMessage message in memoryAppender.Messages) {
                // TrimEnd drops the newline that DefaultLayout puts at the end of each message.
                Console.WriteLine("{0} {1} {2}", message.Id, message.Level, message.Message.TrimEnd());
            }
        }
    }
}
