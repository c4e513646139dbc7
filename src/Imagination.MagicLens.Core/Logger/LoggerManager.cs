/*
 * Creates and caches named loggers, which all share one LoggerInternal holding the level and the
 * appenders. Appenders added here go into both this class's own list and the LoggerInternal list,
 * which does the actual dispatch. Each logger gets cached enabled flags for every level; these are
 * set on creation and refreshed on every cached logger when SetLogLevel changes the level.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Imagination.MagicLens.Core.Logger
{
    public class LoggerManager
    {
        private static readonly LoggerManager instance = new LoggerManager();

        private IList<IAppender> appenders;
        private Dictionary<string, LoggerImpl> loggers;
        private LoggerInternal loggerInternal;

        public LoggerManager()
        {
            appenders = new List<IAppender>();
            loggers = new Dictionary<string, LoggerImpl>();
            loggerInternal = new LoggerInternal();
            // Starts at Debug, the lowest level, so every event passes until SetLogLevel raises
            // it.
            loggerInternal.SetLogLevel(Level.Debug);
        }

        public static LoggerManager Instance
        {
            get { return instance;  }
        }

        public void SetLogLevel(Level level)
        {
            loggerInternal.SetLogLevel(level);

            foreach (LoggerImpl logger in loggers.Values)
            {
                UpdateLogger(logger);
            }
        }

        /// <summary>
        /// Returns a logger with the given name that has no context
        /// </summary>
        public ILogger GetLogger(string name)
        {
            return CreateLogger(name, null);
        }

        /// <summary>
        /// If a logger requires a context, use this form instead.
        /// </summary>
        public ILogger GetUnityLogger(string name, GameObject context)
        {
            return CreateLogger(name, context);
        }

        public void AddAppender(IAppender appender)
        {
            // Duplicates are ignored, which keeps both lists in step.
            if (!appenders.Contains(appender)) {
                appenders.Add(appender);
                loggerInternal.Appenders.Add(appender);
            }
        }

        public void RemoveAppender(IAppender appender)
        {
            appenders.Remove(appender);
            loggerInternal.Appenders.Remove(appender);
        }

        public T GetAppender<T> () where T : class
        {
            foreach (IAppender appender in appenders)
            {
                // Returns the first appender, in the order added, that casts to T, or null if none
                // does.
                T obj = appender as T;
                if (obj != null) {
                    return obj;
                }
            }
            return null;
        }

        private ILogger CreateLogger(string name, GameObject context)
        {
            lock (this) {
                LoggerImpl logger;
                // A cached name wins: a later call with a different context gets the first logger
                // and keeps its original context.
                if (loggers.TryGetValue(name, out logger)) {
                    return logger;
                }

                logger = new LoggerImpl(name, context, loggerInternal);
                loggers.Add (name, logger);
                UpdateLogger(logger);
                return logger;
            }
        }

        private void UpdateLogger(LoggerImpl logger)
        {
            // Caches the IsEnabledFor results. With the level set to Error, Debug, Info and Warn
            // become false, while Error and Fatal become true.
            logger.IsDebugEnabled = loggerInternal.IsEnabledFor(Level.Debug);
            logger.IsInfoEnabled = loggerInternal.IsEnabledFor(Level.Info);
            logger.IsWarnEnabled = loggerInternal.IsEnabledFor(Level.Warn);
            logger.IsErrorEnabled = loggerInternal.IsEnabledFor(Level.Error);
            logger.IsFatalEnabled = loggerInternal.IsEnabledFor(Level.Fatal);
        }
    }
}
