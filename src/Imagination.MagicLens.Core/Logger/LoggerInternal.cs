/*
 * Holds the minimum level and the appender list, and passes each event at or above that level to
 * every appender in list order.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Imagination.MagicLens.Core.Logger
{
    public class LoggerInternal
    {
        private Level currentLevel;
        private IList<IAppender> appenders;

        public LoggerInternal()
        {
            appenders = new List<IAppender>();
        }

        /// <summary>
        /// Logger internal method to report errors using Debug
        /// </summary>
        public static void LogLog(string message)
        {
            Debug.LogError(message);
        }

        public IList<IAppender> Appenders { get { return appenders; } }

        public void SetLogLevel(Level logLevel)
        {
            currentLevel = logLevel;
        }

        public void Log(LoggingEvent loggingEvent)
        {
            if (!IsEnabledFor(loggingEvent.Level)) {
                return;
            }

            foreach (IAppender appender in appenders) {
                appender.Append(loggingEvent);
            }
        }

        /// <summary>
        /// Compares by enum order, Debug &lt; Info &lt; Warn &lt; Error &lt; Fatal. With Warn set,
        /// Warn, Error and Fatal pass, while Debug and Info are dropped.
        /// </summary>
        public bool IsEnabledFor(Level level)
        {
            return level >= currentLevel;
        }
    }
}
