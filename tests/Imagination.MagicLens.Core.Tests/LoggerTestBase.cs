using System.Collections.Generic;
using System.Linq;
using Imagination.MagicLens.Core.Logger;

namespace Imagination.MagicLens.Core.Tests
{
    /// <summary>
    /// A manager of a test's own, set up as a caller would
    /// </summary>
    public abstract class LoggerTestBase
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so each test gets its own manager rather
        /// than sharing LoggerManager.Instance.
        /// </summary>
        protected LoggerManager manager = new LoggerManager();

        protected T Add<T>(T appender) where T : AppenderBase
        {
            appender.SetLayout(new DefaultLayout());
            manager.AddAppender(appender);
            return appender;
        }

        /// <summary>
        /// The logged text of each message the appender holds
        /// </summary>
        protected static IEnumerable<string> Texts(CircularMemoryAppender memory)
        {
            // For example, "… Info [Memory] - one" plus a newline gives "one".
            return memory.Messages.Select(m => m.Message.Substring(m.Message.IndexOf(" - ") + 3).TrimEnd());
        }
    }
}
