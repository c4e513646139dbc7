/*
 * Implements a named logger that checks a flag per level and, when it is set, builds an event
 * holding the logger's name, the level, message, exception, GameObject context and current UTC
 * time, then hands it to the shared internal logger. The five flags have public setters and start
 * false, so a new LoggerImpl passes nothing on until its owner sets them. The tests show the
 * manager setting them, including on SetLogLevel.
 */
using System;
using UnityEngine;

namespace Imagination.MagicLens.Core.Logger
{
    /// <summary>
    /// The logger handed out by the LoggerManager. Each message of an enabled
    /// level is packaged into a logging event for the internal logger
    /// </summary>
    public class LoggerImpl : ILogger
    {
        private string name;
        private GameObject context;
        private LoggerInternal loggerInternal;

        public LoggerImpl(string name, GameObject context, LoggerInternal loggerInternal)
        {
            this.name = name;
            this.context = context;
            this.loggerInternal = loggerInternal;
        }

        public bool IsDebugEnabled { get; set; }

        public bool IsInfoEnabled { get; set; }

        public bool IsWarnEnabled { get; set; }

        public bool IsErrorEnabled { get; set; }

        public bool IsFatalEnabled { get; set; }

        public void Debug(string message, Exception exception = null)
        {
            // The flag is checked before any event is built, so a disabled level costs only this
            // test.
            if (IsDebugEnabled) {
                Log(Level.Debug, message, exception);
            }
        }

        public void Info(string message, Exception exception = null)
        {
            if (IsInfoEnabled) {
                Log(Level.Info, message, exception);
            }
        }

        public void Warn(string message, Exception exception = null)
        {
            if (IsWarnEnabled) {
                Log(Level.Warn, message, exception);
            }
        }

        public void Error(string message, Exception exception = null)
        {
            if (IsErrorEnabled) {
                Log(Level.Error, message, exception);
            }
        }

        public void Fatal(string message, Exception exception = null)
        {
            if (IsFatalEnabled) {
                Log(Level.Fatal, message, exception);
            }
        }

        private void Log(Level level, string message, Exception exception)
        {
            LoggingEvent loggingEvent = new LoggingEvent();
            loggingEvent.LoggerName = name;
            loggingEvent.Level = level;
            loggingEvent.Message = message;
            loggingEvent.Exception = exception;
            loggingEvent.Context = context;
            // Taken when Log runs, in UTC, and DefaultLayout prints it with a trailing Z.
            loggingEvent.Timestamp = DateTime.UtcNow;

            loggerInternal.Log(loggingEvent);
        }
    }
}
