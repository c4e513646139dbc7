/*
 * Carries one log call's data to the layouts and appenders. Context is the GameObject passed to
 * the Unity log calls, or null.
 */
using System;
using UnityEngine;

namespace Imagination.MagicLens.Core.Logger
{
    public class LoggingEvent
    {
        public LoggingEvent()
        {
        }

        public string LoggerName { get; set; }

        public Level Level { get; set; }

        public string Message { get; set; }

        public DateTime Timestamp { get; set; }

        public Exception Exception { get; set; }

        public GameObject Context { get; set; }
    }
}
