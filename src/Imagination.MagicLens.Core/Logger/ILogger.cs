/*
 * Declares what callers of a named logger use: a flag per level saying whether messages of that
 * level are passed on, and a method per level taking a message and an exception that defaults to
 * null.
 */
using System;

namespace Imagination.MagicLens.Core.Logger
{
    /// <summary>
    /// A named logger as handed out by the LoggerManager
    /// </summary>
    public interface ILogger
    {
        bool IsDebugEnabled { get; }

        bool IsInfoEnabled { get; }

        bool IsWarnEnabled { get; }

        bool IsErrorEnabled { get; }

        bool IsFatalEnabled { get; }

        void Debug(string message, Exception exception = null);

        void Info(string message, Exception exception = null);

        void Warn(string message, Exception exception = null);

        void Error(string message, Exception exception = null);

        void Fatal(string message, Exception exception = null);
    }
}
